/*
 * User control that holds only a designer-built list box and adds no behaviour.
 */
using System.Windows.Forms;

namespace SettingsEditor
{
    public partial class ConditionTypeSelectorControl : UserControl
    {
        public ConditionTypeSelectorControl()
        {
            InitializeComponent();
        }
    }
}
