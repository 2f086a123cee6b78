/*
 * Shows an action settings object as a list row with image 0 and the action's name as its text;
 * SetName renames both together.
 */
using System;
using System.Windows.Forms;

namespace SettingsEditor.UserControls
{
    class ActionListViewItem : ListViewItem
    {
        SelvoRix.ActionControlSettings am;
        public SelvoRix.ActionControlSettings Action { get { return am; } set { am = value; } }

        public ActionListViewItem(SelvoRix.ActionControlSettings action)
        {
            Action = action;
            Text = Action.Name;
            ImageIndex = 0;
            
        }

        /// <summary>
        /// Setting Text alone would leave Action.Name with the old name.
        /// </summary>
        public void SetName(string name)
        {
            Text = name;
            Action.Name = name;
        }


    }
}
