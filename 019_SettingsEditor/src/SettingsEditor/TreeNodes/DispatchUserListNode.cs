/*
 * Tree node that lists the dispatch user names from GeneralSettings as child nodes and writes them
 * back as a string array. The "New User" menu item adds a child and starts label editing on it.
 * After that add, or after any child's label change, DispatchUsers is rebuilt from the children in
 * tree order.
 */
using System.Collections.Generic;

using System.Windows.Forms;
using SelvoRix;

namespace SettingsEditor.TreeNodes {
	public class DispatchUserListNode : SettingsTreeNode {
		private const string ItemNew = "New User";
		private GeneralSettings settings;

		public DispatchUserListNode(string name, GeneralSettings settings, string imageKey)
			: base(name, false) {
			ImageKey = imageKey;
			this.settings = settings;

			AddMenuItem(ItemNew);
			OnTreeNodeMenuItemClicked += new OnTreeNodeMenuItemClickedDel(DispatchUserListNode_OnTreeNodeMenuItemClicked);

			//add the existing users
			foreach ( string name2 in settings.DispatchUsers )
				AddNewUser(name2, false);
		}

		void DispatchUserListNode_OnTreeNodeMenuItemClicked(string item) {
			if ( item == ItemNew ) {
				AddNewUser(ItemNew, true);
				PersistUsersToFileSettings();
			}
		}

		private void AddNewUser(string name, bool edit) {
			DispatchUserNode node = new DispatchUserNode(name, settings, this);
			node.ImageKey = ImageKey;
			node.OnLabelChange += new MethodInvoker(node_OnLabelChange);
			AddNode(node);
			if ( edit ) {
				node.EnsureVisible();
				node.BeginEdit();
			}
		}

		void node_OnLabelChange() {
			PersistUsersToFileSettings();
		}

		/// <summary>
		/// The array takes each child's current Text, so a freshly added user is stored as "New
		/// User" until it is renamed.
		/// </summary>
		private void PersistUsersToFileSettings() {
			List<string> users = new List<string>();
			foreach ( TreeNode node in Nodes )
				users.Add(node.Text);
			settings.DispatchUsers = users.ToArray();
		}

	}
}
