/*
 * Edits one subscriber as a radio id spin box and a group check box. It raises
 * OnSubscriberSelected on any change to either control and builds a new User from them on each
 * read of SelectedUser.
 */
using System.Windows.Forms;

namespace SelvoRix
{
    /// <summary>
    /// Picks one radio subscriber: its radio id and whether it is a talkgroup.
    /// </summary>
    public class SelectSubscriberCtrl : UserControl
    {
        private readonly NumericUpDown radioId = new NumericUpDown { Maximum = 16777215, Width = 110, Name = "radioId" };
        private readonly CheckBox group = new CheckBox { Text = "Group", Left = 118, Width = 80, Name = "group" };

        public event MethodInvoker OnSubscriberSelected;

        public SelectSubscriberCtrl()
        {
            Controls.Add(radioId);
            Controls.Add(group);
            // Setting SelectedUser can raise the event twice, once for each control it changes.
            radioId.ValueChanged += (s, e) => Selected();
            group.CheckedChanged += (s, e) => Selected();
        }

        private void Selected()
        {
            if (OnSubscriberSelected != null) OnSubscriberSelected();
        }

        /// <summary>
        /// A MOTOTRBO subscriber; id 0 is no subscriber.
        /// </summary>
        public TurboVUi.User SelectedUser
        {
            get
            {
                // Each read returns a new User with an empty name.
                TurboVUi.User user = new TurboVUi.User((ulong)radioId.Value, "");
                user.isMototrboRadio = radioId.Value != 0;
                user.isGroup = group.Checked;
                return user;
            }
            set
            {
                // Null clears to id 0 and not a group. An id above 16777215 is outside the spin
                // box's range and throws.
                radioId.Value = value == null ? 0 : value.id;
                group.Checked = value != null && value.isGroup;
            }
        }
    }
}
