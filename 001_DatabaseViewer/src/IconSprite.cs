/*
 * Draws a fixed-size icon inside a list or table cell and reports that size plus padding for
 * layout. ToString returns the alternate text, so code that shows the sprite as text gets a
 * readable label.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DatabaseViewer
{
    public class IconSprite : ISprite
    {
        private const int MAX_W = 24;
        private const int MAX_H = 24;

        private Image icon;
        private Padding padding;
        private readonly string altText;

        public IconSprite(Image icon, string altText)
            : this(icon, altText, 0, 0, 0, 0)
        {
        }

        public IconSprite(Image icon, string altText, int left, int top, int right, int bottom)
        {
            this.icon = icon;
            this.altText = altText;
            padding = new Padding(left, top, right, bottom);
        }

        public string AlternateText
        {
            get { return altText; }
        }

        public int GetWidth(Graphics g, Font font)
        {
            // The width is always 24 plus the horizontal padding, whatever the real icon size or
            // font: left 2 and right 2 give 28.
            return MAX_W + padding.Left + padding.Right;
        }

        public int GetHeight(Graphics g, Font font)
        {
            return MAX_H + padding.Top + padding.Bottom;
        }

        /// <summary>
        /// Font, brush and selection are ignored. The icon is scaled to at most 24 pixels and to
        /// the cell's smaller side, then centered in a square of that side.
        /// </summary>
        public void render(Graphics g, int x, int y, int width, int height, Font font, Brush forebrush, bool isSelected)
        {
            int smaller = Math.Min(width, height);
            int iconX = x;
            int iconY = y;
            // Limit icon width/height to 24px
            int tmpWidth = Math.Min(icon.Width, MAX_W);
            tmpWidth = Math.Min(tmpWidth, smaller);
            int tmpHeight = Math.Min(icon.Height, MAX_H);
            tmpHeight = Math.Min(tmpHeight, smaller);
            // Calculate x,y so that icon is centered.
            iconX = x + padding.Left + ((smaller - tmpWidth) / 2);
            // Example: width 40, height 30 and a 16x16 icon give smaller 30 and an offset of
            // (30-16)/2 = 7, so the icon lands at x+left+7, y+top+7.
            iconY = padding.Top + y + ((smaller - tmpHeight) / 2);
            // Render
            g.DrawImage(icon, iconX, iconY, tmpWidth, tmpHeight);
        }
    
        public override string ToString()
        {
            return altText;
        }
    }
}
