/*
 * A tree node that stands for one email contact in a ContactGroup and is edited through an
 * EmailContactPanel. Its label follows the panel's rename event, and empty or malformed addresses
 * show placeholder text instead of the address. Choosing the Delete menu item, or pressing Delete
 * or Backspace, asks for confirmation. On Yes, the contact is removed from the group's list and
 * the node from its parent.
 */
using System;
using System.Windows.Forms;
using SelvoRix;

namespace SettingsEditor.TreeNodes
{
    public class EmailContactNode : SimpleSettingsTreeNode<SettingsContact>
    {
        private const string DeleteNode = "Delete";
        private ContactGroup group;

        /// <summary>
        /// The base receives the raw address as the initial text; setNodeName then swaps in a
        /// placeholder when the address is empty or fails the pattern.
        /// </summary>
        public EmailContactNode(ContactGroup settings, SettingsContact contact) : 
            base(contact.GetContactAddress(), new SettingsEditor.UserControls.EmailContactPanel(), contact)
        {
            group = settings;
            setNodeName(contact.GetContactAddress());

            SettingsEditor.UserControls.EmailContactPanel n = (SettingsEditor.UserControls.EmailContactPanel) 
                GetSettingsControl();

            n.OnRenamed += new Rename(panel_OnRenamed);

            AddMenuItem(DeleteNode);

            OnTreeNodeMenuItemClicked += new OnTreeNodeMenuItemClickedDel(EmailContactNode_OnTreeNodeMenuItemClicked);
        }

        private void panel_OnRenamed(string name)
        {
            setNodeName(name);
        }

        private void setNodeName(string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                Text = "[Unconfigured Contact]";
            }
            else if (!isValidEmail(name))
            {
                Text = "[Invalid Email]";
            }
            else
            {
                Text = name;
            }
        }

        private bool isValidEmail(string email)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(email, @"^[a-zA-Z0-9_.+-]+@[a-zA-Z0-9-]+\.[a-zA-Z0-9-.]+$");
        }

        private void EmailContactNode_OnTreeNodeMenuItemClicked(string item)
        {
            if (item == DeleteNode)
            {
                deleteNode();
            }
        }

        public override void OnKeyDown(KeyEventArgs args)
        {
            if (args.KeyCode == Keys.Delete || args.KeyCode == Keys.Back)
            {
                deleteNode();
            }

            // The base handler still runs after the delete prompt, whatever the answer.
            base.OnKeyDown(args);
        }

        private void deleteNode()
        {
            DialogResult box = ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show(null, "Are you sure you want to delete?",
                "Delete Email Contact?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (box == DialogResult.Yes)
            {
                // Removes the contact from the group's settings before detaching the node, so the
                // stored data and the tree stay in step.
                group.contacts.Remove(SettingsObject);
                Parent.RemoveNode(this);
            }
        }
    }
}
