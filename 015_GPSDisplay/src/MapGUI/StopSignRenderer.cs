using System.Drawing;
using System.Drawing.Drawing2D;
using Shared;

namespace GPSDisplay.MapGUI {
    /// <summary>
    /// Used by <code>MarkerGUI</code> to draw a stop sign with an 'S'
    /// in the centre.
    /// </summary>
    public class StopSignRenderer : IMarkerRenderer {

        public Font Font { get; set; }

        /// <summary>
        /// Creates a StopSignRenderer using the specified parameters.
        /// </summary>
        /// <param name="font"></param>
        public StopSignRenderer(Font font) {
            Font = font;
        }

        /// <summary>
        /// Renders to the specified Graphics a stop sign.
        /// </summary>
        /// <param name="g">The Graphics to render to.</param>
        /// <param name="x">The x coordinate</param>
        /// <param name="y">The y coordinate</param>
        /// <param name="width">The allowable width</param>
        /// <param name="height">The allowable height</param>
        public void Render(Graphics g, int x, int y, int width, int height) {
            RenderStopSign(g, x, y, width, height);
        }

        /// <summary>
        /// Renders a stop sign in the given location and configuration. Should try to make a stop sign
        /// that fits in as much space as is available while still not going beyond (x, y) with width
        /// and height
        /// </summary>
        /// <param name="g">The Graphics to render to</param>
        /// <param name="x">The X position</param>
        /// <param name="y">The Y positon</param>
        /// <param name="width">The maximum allowable width</param>
        /// <param name="height">the maximum allowable height</param>
        void RenderStopSign(Graphics g, int x, int y, int width, int height) {
            float strokeWidth = 3f;
            // A 3 px stroke centred on the path reaches 1.5 px outside it. Ceiling rounds this to
            // a 2 px inset per side, so the outline stays inside the box. Example: a 40×40 box
            // gets its octagon in 36×36 at (x+2, y+2).
            int widthOffset = (int)System.Math.Ceiling(strokeWidth / 2f);
            using (GraphicsPath signPath = GraphicsUtil.CreatePolygonPath(g, 22.5f, 8, x + widthOffset, y + widthOffset, width - widthOffset * 2, height - widthOffset * 2)) {
                Pen semiInnerPen = new Pen(Color.Black, strokeWidth);
                semiInnerPen.Alignment = PenAlignment.Center;
                // Order matters. The black 3 px stroke goes first, and the fill then covers its
                // inner half. The 2 px grey stroke covers most of the rest, leaving a thin black
                // edge outside a grey rim.
                g.DrawPath(semiInnerPen, signPath);
                semiInnerPen.Dispose();

                Color strokeColor = Color.FromArgb(220, 220, 220);
                g.FillPath(new SolidBrush(Color.FromArgb(170, 0, 0)), signPath);
                Pen p = new Pen(strokeColor);
                p.Width = strokeWidth - 1;
                g.DrawPath(p, signPath);
                p.Dispose();

                // The letter is sized to the full box, not the inset one, and nudged half a pixel
                // to the right below.
                float fontSizeToUse = AutoScaleText.GetLargestFontSizeToFitRect(g, Font, new Size(width, height), "S");
                using (Font strokeFont = new Font(Font.FontFamily, fontSizeToUse, Font.Style)) {
                    SizeF textSize = g.MeasureString("S", strokeFont);
                    g.DrawString("S", strokeFont, new SolidBrush(strokeColor), (float)(x + width / 2d - textSize.Width / 2d + 0.5), (float)(y + height / 2d - textSize.Height / 2d));
                }
            }
        }
    }
}
