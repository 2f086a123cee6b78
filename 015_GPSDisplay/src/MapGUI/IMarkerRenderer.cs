/*
 * Contract for drawing a marker into a given rectangle, plus the hover and selection states of
 * user markers.
 */
using System.Drawing;

namespace GPSDisplay.MapGUI
{
    public interface IMarkerRenderer
    {
        void Render(Graphics g, int x, int y, int width, int height);
    }

    public enum UserMarkerState
    {
        Hovered,
        Selected,
        Normal
    }
}
