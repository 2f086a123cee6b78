/*
 * Wraps the system colour dialog in a Form subclass: the constructor preloads the colour,
 * ShowDialog runs the dialog rather than the form, and SelectedColor reads the dialog's colour
 * back.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DispatchCore.Controls
{
    /// <summary>
    /// Picks a colour, starting from the given one (the system colour dialog).
    /// </summary>
    public class SimpleAdobeColorPicker : Form
    {
        private readonly ColorDialog dialog = new ColorDialog { FullOpen = true };

        public SimpleAdobeColorPicker(Color color)
        {
            dialog.Color = color;
        }

        public Color SelectedColor
        {
            get { return dialog.Color; }
        }

        /// <summary>
        /// Declared with new, not override, so a call through a Form-typed reference runs
        /// Form.ShowDialog instead.
        /// </summary>
        public new DialogResult ShowDialog(IWin32Window owner)
        {
            return dialog.ShowDialog(owner);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) dialog.Dispose();
            base.Dispose(disposing);
        }
    }
}
