/*
 * A drop-down list of actions that is always headed by a "<Not Selected>" entry with UID 0, and
 * that selects and reports actions by UID rather than by item. SetActions refills the list and
 * resets the selection to that entry.
 */
using System.Windows.Forms;

namespace SettingsEditor.UserControls
{
    class ActionSelectionComboBox : ComponentFactory.Krypton.Toolkit.KryptonComboBox
    {
        private SelvoRix.ActionControlSettings noneAction = new SelvoRix.ActionControlSettings();

        public ActionSelectionComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;

            noneAction.UID = 0;
            noneAction.Name = "<Not Selected>";
        }

        /// <summary>
        /// Set the actions in this control
        /// </summary>
        public void SetActions(SelvoRix.ActionControlSettings[] actions)
        {
            Items.Clear();

            Items.Add(noneAction);

            // add the rest of the action settings
            foreach (SelvoRix.ActionControlSettings ActionSetting in actions)
            {
                Items.Add(ActionSetting);
            }

            // update the selected action after adding new options
            SelectedAction = 0;
        }

        public uint SelectedAction
        {
            get
            {
                if (SelectedItem != null)
                {
                    return ((SelvoRix.ActionControlSettings)SelectedItem).UID;
                }

                // With nothing selected the getter returns 0, the same UID as the none entry.
                return 0;
            }

            set
            {
                // The first item with a matching UID wins, so an action with UID 0 is hidden
                // behind the none entry; an unknown UID such as 42 falls back to "<Not Selected>".
                foreach (SelvoRix.ActionControlSettings ActionSetting in Items)
                {
                    if (ActionSetting.UID == value)
                    {
                        SelectedItem = ActionSetting;
                        return;
                    }
                }

                // not found, set to none
                SelectedItem = noneAction;
            }
        }
    }
}
