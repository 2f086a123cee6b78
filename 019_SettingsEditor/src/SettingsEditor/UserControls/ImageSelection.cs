/*
 * Image picker panel; InitializeComponent builds its radio buttons, list, browse button and
 * preview.
 */
using SelvoRix;
using ComponentFactory.Krypton.Toolkit;

namespace SettingsEditor.UserControls
{
    public partial class ImageSelection : System.Windows.Forms.UserControl
    {
        public ImageSelection()
        {
            InitializeComponent();
        }
    }
}
