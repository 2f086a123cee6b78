/*
 * Binds one settings object of type T to an ISettingsControl<T>. Selecting the node copies the
 * object's values into the control through SettingsToForm, and unselecting writes them back
 * through FormToSettings. The control may be null: selection then does nothing and
 * GetSettingsControl returns null.
 */
using SelvoRix;
using System.Windows.Forms;

namespace SettingsEditor
{
    public class SimpleSettingsTreeNode<T> : SettingsTreeNode
    {
        private T settingsObject;


        public SimpleSettingsTreeNode(string name, ISettingsControl<T> userControl, T settingsObject)
            : this(name, userControl, settingsObject, false, "")
        { }

        public SimpleSettingsTreeNode(string name, ISettingsControl<T> userControl, T settingsObject, string imageKey)
            : this(name, userControl, settingsObject, false, imageKey)
        { }

        public SimpleSettingsTreeNode(string name, ISettingsControl<T> userControl, T settingsObject, bool isLabelEditable)
            : this(name, userControl, settingsObject, isLabelEditable, "")
        { }

        private ISettingsControl<T> ctrl = null;

        public SimpleSettingsTreeNode(string name, ISettingsControl<T> userControl, T settingsObject, bool isLabelEditable, string imageKey)
            : base(name)
        {
            ctrl = userControl;
            this.settingsObject = settingsObject;
            this.IsLabelEditable = isLabelEditable;
            this.ImageKey = imageKey;

        }

        public T SettingsObject
        {
            get { return settingsObject; }
        }

        /// <summary>
        /// Returns the control only when the ISettingsControl&lt;T&gt; is also a WinForms Control;
        /// otherwise, including when it is null, the result is null.
        /// </summary>
        public override Control GetSettingsControl()
        {
            if (ctrl is Control)
            {
                return (Control)ctrl;
            }
            return null;
        }

        public override void OnSelect()
        {
            if (ctrl != null)
            {
                ctrl.SettingsToForm(settingsObject);
            }
        }

        public override void OnUnselect()
        {
            if (ctrl != null)
            {
                ctrl.FormToSettings(settingsObject);
            }
        }

    }
}
