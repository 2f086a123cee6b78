/*
 * Represents one contact group as a label-editable node. It passes a null settings control to the
 * base class, so selecting it loads no control. The constructor builds one child node per contact
 * and registers three menu items; their clicks are routed by text to adding a mobile contact,
 * adding an email contact or deleting the group. Every change goes to both the tree and the model:
 * renames write groupName, new contacts join group.contacts, and deletion removes the group from
 * settings.contactGroups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using SelvoRix;

namespace SettingsEditor.TreeNodes
{
    class EmailContactGroupNode : SimpleSettingsTreeNode<ContactSettings>
    {
        /// <summary>
        /// These texts serve as both the menu labels and the keys the click handler compares, so
        /// changing one changes both.
        /// </summary>
        public const string AddMobileContact = "Add Mobile Contact";
        public const string AddEmailContact = "Add Email Contact";
        public const string DeleteGroup = "Delete";

        private ContactGroup group;
        private ContactSettings settings;

        public EmailContactGroupNode(string name, ContactSettings settings, ContactGroup contactGroup)
            : base(name, null, settings)
        {
            this.ImageKey = "Email";
            this.IsLabelEditable = true;
            this.settings = settings;
            this.group = contactGroup;

            AddMenuItem(AddMobileContact);
            AddMenuItem(AddEmailContact);
            AddMenuItem(DeleteGroup);
            OnTreeNodeMenuItemClicked += new OnTreeNodeMenuItemClickedDel(EmailContactGroupNode_OnTreeNodeMenuItemClicked);

            createContactNodes();
        }

        #region Helper Methods
        private void createContactNodes()
        {
            // Any contact type other than Email or Mobile throws ArgumentException out of the
            // constructor. Expand runs inside the loop, so a group with no contacts stays
            // collapsed.
            foreach (SettingsContact contact in group.contacts)
            {
                switch (contact.contactType)
                {    
                    case ContactType.Email:
                        EmailContactNode eContactNode = new EmailContactNode(group, contact);
                        this.AddNode(eContactNode);
                        break;

                    case ContactType.Mobile:
                        MobileContactNode mContactNode = new MobileContactNode(group, contact);
                        this.AddNode(mContactNode);
                        break;
                    default:
                        throw new ArgumentException("Unhandled contact type");
                }
                this.Expand();
            }
        }

        /// <summary>
        /// Rejects a null or empty label and any name another group already uses. The current group
        /// is left out of the check: with groups "Work" and "Home", renaming "Work" to "Home" finds
        /// one match and returns false, while keeping "Work" finds none and succeeds.
        /// </summary>
        public override bool OnLabelEdit(string newLabel)
        {
            if (string.IsNullOrEmpty(newLabel))
            {
                return false;
            }
            else
            {
                if (isNameUnique(newLabel))
                {
                    group.groupName = newLabel;
                    return true;
                }
                else
                    return false;
            }
        }

        private bool isNameUnique(string name)
        {
            int numWithThisName = settings.contactGroups.Where(s => s.groupName == name && s != group).Count();
            return numWithThisName == 0;
        }

        public override void OnKeyDown(KeyEventArgs args)
        {
            if (args.KeyCode == Keys.F2)
            {
                BeginEdit();
            }
            else if (args.KeyCode == Keys.Delete || args.KeyCode == Keys.Back)
            {
                deleteNode();
            }
            base.OnKeyDown(args);
        }

        /// <summary>
        /// After confirmation, the node is removed from its parent first, which disposes it and its
        /// children, and only then is the group dropped from the settings. A parent node is
        /// required.
        /// </summary>
        private void deleteNode()
        {
            DialogResult result = KryptonMessageBox.Show("Delete '" + group.groupName + "'? This will remove all contacts within this group.", "Delete Group?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                Parent.RemoveNode(this);
                settings.contactGroups.Remove(group);
            }
        }

        void EmailContactGroupNode_OnTreeNodeMenuItemClicked(string item)
        {
            if (item == AddMobileContact)
            {
                createMobileContact();
            }
            else if (item == AddEmailContact)
            {
                createEmailContact();
            } else if (item == DeleteGroup)
            {
                deleteNode();
            }
        }

        /// <summary>
        /// The contact is added to the model before its node exists, and the node is then selected.
        /// TreeView must be set, so this group node must already be in a tree.
        /// </summary>
        private void createMobileContact()
        {
            SettingsContact newContact = new SettingsContact();
            newContact.contactType = ContactType.Mobile;
            group.contacts.Add(newContact);
            MobileContactNode node = new MobileContactNode(group, newContact);
            node.Text = "[Unconfigured Contact]";
            AddNode(node);
            Expand();
            TreeView.SelectedNode = node;
        }

        private void createEmailContact()
        {
            SettingsContact newContact = new SettingsContact();
            newContact.contactType = ContactType.Email;
            group.contacts.Add(newContact);
            EmailContactNode node = new EmailContactNode(group, newContact);
            node.Text = "[Unconfigured Contact]";
            AddNode(node);
            Expand();
            TreeView.SelectedNode = node;
        }
        #endregion
    }
}
