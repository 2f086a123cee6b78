/*
 * Context-menu item that carries the IRenderable it was created for, so a click handler can read
 * back which point to delete.
 */
using GPSDisplay.MapGUI;
using System.Windows.Forms;

namespace SettingsEditor.UserControls
{
    public class DeletePointMenuItem : ToolStripMenuItem
    {
        public IRenderable Vertex { get; private set; }

        public DeletePointMenuItem(string text, IRenderable renderable)
            : base(text)
        {
            Vertex = renderable;
        }
    }
}
