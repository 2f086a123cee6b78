/*
 * Draws an emergency marker inside the box given by x, y, width and height: a three-sided polygon
 * path is outlined twice, filled red, and then a white "!" is scaled to fit and centred on it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GPSDisplay.MapGUI {
    /// <summary>
    /// Used by <code>MarkerGUI</code> to render an emergency
    /// alert marker with a red back and <code>'!'</code> in
    /// the center.
    /// </summary>
    public class EmergencyRenderer : IMarkerRenderer {

        public Font Font { get; set; }

        public EmergencyRenderer(Font font) {
            Font = font;
        }

        public void Render(Graphics g, int x, int y, int width, int height) {
            // The fill runs after both outlines, so it paints over their inner halves and leaves
            // only the outer edge of the black and gray strokes showing.
            using (GraphicsPath path = GraphicsUtil.CreatePolygonPath(g, -90f, 3, x, y, width, height - 1)) {
                Pen innerPen = new Pen(Color.Black, 3f);
                Pen outerPen = new Pen(Color.FromArgb(220, 220, 220), 2f);
                g.DrawPath(innerPen, path);
                g.DrawPath(outerPen, path);
                outerPen.Dispose();
                innerPen.Dispose();
                g.FillPath(Brushes.Red, path);

                float fontSizeToUse = Shared.AutoScaleText.GetLargestFontSizeToFitRect(g, Font, new Size(width, height), "!");
                using (Font font = new Font(Font.FontFamily, fontSizeToUse, Font.Style)) {
                    SizeF textSize = g.MeasureString("!", font);
                    // The halves use integer division: with x 0, width 25 and a text width of 10,
                    // the left edge is 12 - 5 = 7.
                    g.DrawString("!", font, Brushes.White, x + width / 2 - textSize.Width / 2f, y + height / 2 - textSize.Height / 2);
                }
            }

        }
    }
}
