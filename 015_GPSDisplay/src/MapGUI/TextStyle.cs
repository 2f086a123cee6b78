/*
 * Bundles the brush, colour, pen and font a label is drawn with. The default is bold 9-point
 * sans-serif black text with a black 1-pixel outline on white, at full draw size.
 */
using System;
using System.Drawing;

namespace GPSDisplay.MapGUI
{
    /// <summary>
    /// How a label is drawn: background, text colour, outline and font.
    /// </summary>
    public class TextStyle : IDisposable
    {
        public TextStyle()
            : this(new SolidBrush(Color.White), Color.Black, new Pen(Color.Black, 1f), new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold))
        {
        }

        public TextStyle(Brush backBrush, Color foreColor, Pen stroke, Font font)
        {
            BackBrush = backBrush;
            ForeColor = foreColor;
            Stroke = stroke;
            Font = font;
            DrawSizePercentage = 1f;
        }

        public Brush BackBrush { get; set; }
        public Color ForeColor { get; set; }
        public Pen Stroke { get; set; }
        public Font Font { get; set; }
        public float DrawSizePercentage { get; set; }

        /// <summary>
        /// Each property is set to null after it is disposed, so a repeated Dispose skips what is
        /// already gone.
        /// </summary>
        public void Dispose()
        {
            if (Font != null)
            {
                Font.Dispose();
                Font = null;
            }
            if (Stroke != null)
            {
                Stroke.Dispose();
                Stroke = null;
            }
        }
    }
}
