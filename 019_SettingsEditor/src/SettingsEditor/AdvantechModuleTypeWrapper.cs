/*
 * Wraps an Adam6000Type value so a list or combo box shows the enum's name through ToString, while
 * callers read moduleType back.
 */
using Advantech.Adam;
using System.Windows.Forms;

namespace SettingsEditor
{
    class AdvantechModuleTypeWrapper
    {
        public Adam6000Type moduleType;

        public AdvantechModuleTypeWrapper(Adam6000Type type)
        {
            moduleType = type;
        }

        public override string ToString()
        {
            string comboBoxName = moduleType.ToString();
            return comboBoxName;
        }
    }
}
