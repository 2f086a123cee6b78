/*
 * Shows contact groups in a checked list and reports which ones are checked. SetContactGroups
 * replaces the items. Either SetChecked overload then sets every item's check state, one by group
 * UID and the other by matching group objects. GetCheckedContactGroups reads the checked groups
 * back in list order. Clicking an item toggles its check directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

using SelvoRix;

namespace SettingsEditor.UserControls
{
    public class EmailContactList : UserControl
    {
        private KryptonCheckedListBox kryptonCheckedListBox1;
        private System.ComponentModel.IContainer components = null;

        public EmailContactList()
        {
            InitializeComponent();
            kryptonCheckedListBox1.CheckOnClick = true;
        }
        /// <summary>
        /// The groups are enumerated once into an array. Previous items are dropped together with
        /// their checks.
        /// </summary>
        public void SetContactGroups(IEnumerable<ContactGroup> groups)
        {
            kryptonCheckedListBox1.Items.Clear();
            ContactGroup[] groupArray = groups.ToArray();
            kryptonCheckedListBox1.Items.AddRange(groupArray);
        }
        public void SetChecked(IEnumerable<int> contactGroupNames)
        {
            for (int i = 0; i < kryptonCheckedListBox1.Items.Count; i++)
            {
                ContactGroup item = (ContactGroup)kryptonCheckedListBox1.Items[i];
                // Every item is set explicitly, so a UID that is not in the list is ignored and
                // items whose UID is absent get unchecked.
                if (contactGroupNames.Contains(item.contactGroupUID))
                {
                    kryptonCheckedListBox1.SetItemChecked(i, true);
                }
                else
                {
                    kryptonCheckedListBox1.SetItemChecked(i, false);
                }
            }
        }
        public void SetChecked(IEnumerable<ContactGroup> groups)
        {
            //Clear all checkmarks.
            for (int i = 0; i < kryptonCheckedListBox1.Items.Count; i++)
            {
                kryptonCheckedListBox1.SetItemChecked(i, false);
            }
            // Groups are located with the list's IndexOf, so only groups equal to a listed item
            // get checked.
            foreach (ContactGroup group in groups)
            {
                //if true, group is in the list, otherwise nothing to do
                int index = kryptonCheckedListBox1.Items.IndexOf(group);
                if (index > -1)
                {
                    kryptonCheckedListBox1.SetItemChecked(index, true);
                }
            }
        }
        /// <summary>
        /// Returns a new list, so changing it does not change the checks in the control.
        /// </summary>
        public List<ContactGroup> GetCheckedContactGroups()
        {
            KryptonCheckedListBox.CheckedItemCollection checkedItems = kryptonCheckedListBox1.CheckedItems;
            List<ContactGroup> contactGroups = new List<ContactGroup>();
            for (int i = 0; i < checkedItems.Count; i++)
            {
                contactGroups.Add((ContactGroup)checkedItems[i]);
            }

            return contactGroups;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.kryptonCheckedListBox1 = new ComponentFactory.Krypton.Toolkit.KryptonCheckedListBox();
            this.SuspendLayout();
            // 
            // kryptonCheckedListBox1
            // 
            this.kryptonCheckedListBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonCheckedListBox1.Location = new System.Drawing.Point(0, 0);
            this.kryptonCheckedListBox1.Name = "kryptonCheckedListBox1";
            this.kryptonCheckedListBox1.Size = new System.Drawing.Size(220, 173);
            this.kryptonCheckedListBox1.TabIndex = 0;
            // 
            // EmailContactList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonCheckedListBox1);
            this.Name = "EmailContactList";
            this.Size = new System.Drawing.Size(220, 173);
            this.ResumeLayout(false);
        }
    }
}
