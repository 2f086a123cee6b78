using System.Drawing;

namespace DatabaseViewer
{
    /// <summary>
    /// Draws a line of text into a table cell.
    /// </summary>
    public class TextSprite : ISprite
    {
        private readonly string text;

        public TextSprite(string text)
        {
            this.text = text ?? "";
        }

        /// <summary>
        /// The text's width plus a gap after it (ICON_REP_PADDING, as an icon's padding), so
        /// the next sprite does not touch the text.
        /// </summary>
        public int GetWidth(Graphics g, Font font)
        {
            return (int)System.Math.Ceiling(g.MeasureString(text, font).Width) + PresentationModel.ICON_REP_PADDING;
        }

        public int GetHeight(Graphics g, Font font)
        {
            return (int)System.Math.Ceiling(g.MeasureString(text, font).Height);
        }

        public void render(Graphics g, int x, int y, int width, int height, Font font, Brush forebrush, bool isItemSelected)
        {
            g.DrawString(text, font, forebrush, new RectangleF(x, y, width, height));
        }

        public override string ToString()
        {
            return text;
        }
    }
}
