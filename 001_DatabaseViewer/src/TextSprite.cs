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

        public int GetWidth(Graphics g, Font font)
        {
            return (int)System.Math.Ceiling(g.MeasureString(text, font).Width);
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
