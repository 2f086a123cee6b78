using System.Drawing;

namespace DatabaseViewer
{
    /// <summary>
    /// Cell content drawn by size queries plus render; ToString serves as its text form.
    /// </summary>
    public interface ISprite
    {
        int GetHeight(Graphics g, Font font);
        int GetWidth(Graphics g, Font font);
        void render(Graphics g, int x, int y, int width, int height, Font font, Brush forebrush, bool isItemSelected);
        // User-consumer responsibility to define a meaningful ToString().
    }
}
