/*
 * Shows one SMS contact of a contact group as a tree node whose text follows renames made in its
 * panel. The Delete menu item, the Delete key and the Backspace key all ask for a Yes/No
 * confirmation. A Yes removes the contact object from the group's list first and then the node
 * from its parent, so the settings and the tree stay in step.
 */
using System;
using System.Windows.Forms;
using SelvoRix;

namespace SettingsEditor.TreeNodes
{
    /// <summary>
    /// A text-message contact (a phone number at a carrier's SMS gateway) of a contact group.
    /// </summary>
    public class MobileContactNode : SimpleSettingsTreeNode<SettingsContact>
    {
        private const string DeleteNode = "Delete";
        private ContactGroup group;

        /// <summary>
        /// The phone number is passed to the base as the first node text, and setNodeName then
        /// swaps an empty number for the placeholder.
        /// </summary>
        public MobileContactNode(ContactGroup settings, SettingsContact contact) :
            base(contact.phoneNumber, new SettingsEditor.UserControls.MobileContactPanel(), contact)
        {
            group = settings;
            setNodeName(contact.phoneNumber);

            SettingsEditor.UserControls.MobileContactPanel n = (SettingsEditor.UserControls.MobileContactPanel)
                GetSettingsControl();

            // Keeps the node text in step while the number is edited in the panel.
            n.OnRename += new Rename(panel_OnRename);

            AddMenuItem(DeleteNode);

            OnTreeNodeMenuItemClicked += new OnTreeNodeMenuItemClickedDel(MobileContactNode_OnTreeNodeMenuItemClicked);
        }

        private void panel_OnRename(string name)
        {
            setNodeName(name);
        }

        private void setNodeName(string name)
        {
            // A null or empty number shows a placeholder, so the node never has blank text.
            Text = String.IsNullOrEmpty(name) ? "[Unconfigured Contact]" : name;
        }

        private void MobileContactNode_OnTreeNodeMenuItemClicked(string item)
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

            // The base handler runs after either key whatever the user answered, and for every
            // other key.
            base.OnKeyDown(args);
        }

        private void deleteNode()
        {
            DialogResult box = ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show(null, "Are you sure you want to delete?",
                "Delete Mobile Contact?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (box == DialogResult.Yes)
            {
                group.contacts.Remove(SettingsObject);
                Parent.RemoveNode(this);
            }
        }
    }
}
