/*
 * Draws one table cell from a sequence of sprites with a single font and brush; each call passes
 * the cell's rectangle and selection state, and Font may be changed between calls.
 */
using System.Collections.Generic;
using System.Drawing;

namespace DatabaseViewer
{
    /// <summary>
    /// Lays a cell's sprites out left to right, each centred vertically, until the cell is full.
    /// </summary>
    public class SubitemRenderer
    {
        private readonly Brush brush;

        public SubitemRenderer(Font font, Brush brush)
        {
            Font = font;
            this.brush = brush;
        }

        public Font Font
        {
            get;
            set;
        }

        public void Render(Graphics g, Rectangle r, IEnumerable<ISprite> sprites, bool selected)
        {
            int x = r.X;
            foreach (ISprite sprite in sprites)
            {
                if (x >= r.Right)
                {
                    break;
                }
                // Each sprite is clipped to the space left and centred in the height: in a 100x20
                // cell, sprites 60 and 60 wide get 60 and 40, a 14-high one starts 3 below r.Y,
                // and a third is skipped.
                int w = System.Math.Min(sprite.GetWidth(g, Font), r.Right - x);
                int h = System.Math.Min(sprite.GetHeight(g, Font), r.Height);
                sprite.render(g, x, r.Y + (r.Height - h) / 2, w, h, Font, brush, selected);
                x += w;
            }
        }
    }
}
