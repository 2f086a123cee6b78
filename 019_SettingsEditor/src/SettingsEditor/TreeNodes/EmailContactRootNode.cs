/*
 * Builds the root tree node for e-mail and text contact groups. On creation it adds one
 * EmailContactGroupNode per ContactGroup in the settings and expands itself. Its "Add Group" menu
 * item creates a ContactGroup with the lowest unused uid and the first free "Group N" name. It
 * then appends the group to SettingsObject.contactGroups, adds its node and selects it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelvoRix;
using SettingsEditor.UserControls;

namespace SettingsEditor.TreeNodes
{
    public class EmailContactRootNode : SimpleSettingsTreeNode<ContactSettings>
    {
        public const string AddContactGroup = "Add Group";

        private ContactSettings contactSettings;

        #region Public Methods

        public EmailContactRootNode(ContactSettings settings, string imageKey) : base( "E-Mail & Text Alerts", new ContactSettingsRootControl(), 
                                                                                       settings, imageKey)
        {
            contactSettings = settings;

            AddMenuItem(AddContactGroup);
            // Menu clicks arrive as the item's text, so the handler compares against the same
            // AddContactGroup constant that was registered.
            OnTreeNodeMenuItemClicked += new OnTreeNodeMenuItemClickedDel(EmailContactRootNode_OnTreeNodeMenuItemClicked);

            loadNodesForSettings();
        }

        #endregion

        #region Private Methods

        private void loadNodesForSettings()
        {
            foreach (ContactGroup settingsGroup in contactSettings.contactGroups)
            {
                createNode(settingsGroup);
            }

            Expand();
        }

        private void EmailContactRootNode_OnTreeNodeMenuItemClicked(string item)
        {
            if (item == AddContactGroup)
            {
                string newNodeName = GenerateNodeName();
                int groupUID = getContactGroupUID();

                ContactGroup group = new ContactGroup(groupUID, newNodeName);
                SettingsObject.contactGroups.Add(group);

                EmailContactGroupNode groupNode = createNode(group);
                Expand();
                // Selection goes through this node's TreeView, so the root must already be
                // attached to a tree when the menu is used.
                TreeView.SelectedNode = groupNode;
            }
        }

        /// <summary>
        /// Linear search for the smallest non-negative uid that no group holds: with uids 0, 1 and
        /// 3 taken it returns 2, so gaps are filled before higher numbers.
        /// </summary>
        private int getContactGroupUID()
        {
            int uid = 0;

            while (SettingsObject.contactGroups.Where(s => s.contactGroupUID == uid).FirstOrDefault() != null)
            {
                uid++;
            }

            return uid;
        }

        private EmailContactGroupNode createNode(ContactGroup group)
        {
            EmailContactGroupNode groupNode = new EmailContactGroupNode(group.groupName, contactSettings, group);
            AddNode(groupNode);
            return groupNode;
        }

        /// <summary>
        /// Tries "Group 1", "Group 2" and so on, returning the first text no direct child node
        /// shows. With "Group 1" and "Group 3" present it returns "Group 2". Only this node's
        /// immediate children are compared.
        /// </summary>
        private string GenerateNodeName()
        {
            string newname = "Group";
            int i = 1;
            while (!isNodeNameUnique(newname + " " + i))
            {
                i++;
            }

            return newname + " " + i;
        }

        private bool isNodeNameUnique(String nodeName)
        {
            IEnumerable<SettingsTreeNode> foundNodes = Nodes.Where(s => s.Text == nodeName);
            return foundNodes.Count() == 0;
        }

        #endregion
    }
}
