using System;
using System.Drawing;

namespace Shared
{
    public static class AutoScaleText
    {
        /// <summary>
        /// The largest size of font's family and style at which str, as the graphics measures it,
        /// fits in size. Never below 1.
        /// </summary>
        public static float GetLargestFontSizeToFitRect(Graphics g, Font font, Size size, string str)
        {
            SizeF measured = g.MeasureString(str, font);
            float scale = Math.Min(size.Width / measured.Width, size.Height / measured.Height);
            float fontSize = Math.Max(1, font.Size * scale);
            // Text does not grow exactly in proportion to the font size, so step down until it fits.
            while (fontSize > 1)
            {
                using (Font f = new Font(font.FontFamily, fontSize, font.Style, font.Unit))
                {
                    measured = g.MeasureString(str, f);
                }
                if (measured.Width <= size.Width && measured.Height <= size.Height)
                {
                    break;
                }
                fontSize = Math.Max(1, fontSize - 0.5f);
            }
            return fontSize;
        }
    }
}
