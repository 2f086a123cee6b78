using System.Windows.Forms;

namespace DispatchCore
{
    /// <summary>
    /// A drop-down that shows one control: Show(control, x, y) opens it at x, y of control, and a click elsewhere
    /// closes it.
    /// </summary>
    public class CustomPopupMenu : ToolStripDropDown
    {
        public CustomPopupMenu(Control content)
        {
            Padding = Padding.Empty;
            Items.Add(new ToolStripControlHost(content) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = content.Size });
        }
    }
}
