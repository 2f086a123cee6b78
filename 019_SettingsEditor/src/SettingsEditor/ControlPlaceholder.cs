/*
 * An empty user control whose designer fills it with a single docked panel.
 */
using System.Windows.Forms;

namespace SettingsEditor
{
    public partial class ControlPlaceholder: UserControl
    {
        public ControlPlaceholder()
        {
            InitializeComponent();
        }
    }
}
