/*
 * Settings panel for an untyped settings object; both transfer methods do nothing, so it only
 * shows its designer layout.
 */
using System.Drawing;
using System.Windows.Forms;


namespace SettingsEditor
{
    public partial class LicensePanel : UserControl, ISettingsControl<object>
    {
        public LicensePanel()
        {
            InitializeComponent();
            // Fixes the minimum size to the designer size, so resizing cannot shrink the panel
            // below its laid-out area.
            MinimumSize = Size;
        }

        public void SettingsToForm(object settingsObject)
        {
        }

        public void FormToSettings(object settingsObject)
        {
        }
    }
}
