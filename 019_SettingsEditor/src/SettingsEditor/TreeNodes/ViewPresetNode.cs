/*
 * Tree node for one GPS view preset, edited through a ViewPresetEditorControl, whose context menu
 * and keys delete, rename or move it. A move reorders both the sibling nodes and the preset list
 * in GPSFileSettings. A label edit writes back to the preset's ViewName and to the editor's name
 * field, and deletion asks for confirmation first.
 */
using System;

using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using SelvoRix;

namespace SettingsEditor.TreeNodes {
	public class ViewPresetNode : SimpleSettingsTreeNode<SelvoRix.GPSViewPreset> {
		private const string DEL_PRESET = "Delete";
		private const string RENAME_PRESET = "Rename Preset";
		private const string MOVE_PRESET_UP = "Move up";
		private const string MOVE_PRESET_DOWN = "Move down";

		private SelvoRix.GPSFileSettings settings;
		private SelvoRix.GPSViewPreset preset;

		public ViewPresetNode(SelvoRix.GPSFileSettings settings, SelvoRix.GPSViewPreset preset, string imageKey)
			: base(preset.ViewName, new ViewPresetEditorControl(settings, preset), preset) {
			this.settings = settings;
			this.preset = preset;
			this.ImageKey = imageKey;

			IsLabelEditable = true;

			//setup the context menu
			AddMenuItem(DEL_PRESET);
			AddMenuItem(RENAME_PRESET);
			AddMenuItem("-");
			AddMenuItem(MOVE_PRESET_UP);
			AddMenuItem(MOVE_PRESET_DOWN);
			OnTreeNodeMenuItemClicked += new OnTreeNodeMenuItemClickedDel(ViewPresetNode_OnTreeNodeMenuItemClicked);

		}

		void ViewPresetNode_OnTreeNodeMenuItemClicked(string item) {
			if ( item == DEL_PRESET ) {
				deleteNode();
			} else if ( item == RENAME_PRESET ) {
				BeginEdit();
			} else if ( item == MOVE_PRESET_UP ) {
				movePresetUp();
			} else if ( item == MOVE_PRESET_DOWN ) {
				movePresetDown();
			}
		}

		/// <summary>
		/// The tree index and the settings index are found separately, so the two stay aligned only
		/// while the sibling order matches the preset order.
		/// </summary>
		private void movePresetDown() {
			//move the node
			int idx = ((TreeNode)Parent).Nodes.IndexOf(this);
			// The last child cannot move down, so nothing changes for it.
			if ( !( idx == ((TreeNode)Parent).Nodes.Count - 1 ) ) {
				TreeNode parent = this.Parent;
				parent.Nodes.RemoveAt(idx);
				idx++;
				parent.Nodes.Insert(idx, this);

				//move the settings object
				int sIdx = settings.PresetsCopy.IndexOf(preset);
				settings.RemovePreset(preset);
				settings.InsertPreset(sIdx + 1, preset);

				TreeView.SelectedNode = this;
			}
		}

		private void movePresetUp() {
			//move the node
			int idx = ((TreeNode)Parent).Nodes.IndexOf(this);
			// The first child cannot move up, so nothing changes for it.
			if ( idx != 0 ) {
				TreeNode parent = this.Parent;
				parent.Nodes.RemoveAt(idx);
				idx--;
				parent.Nodes.Insert(idx, this);

				//move the settings object
				int sIdx = settings.PresetsCopy.IndexOf(preset);
				settings.RemovePreset(preset);
				settings.InsertPreset(sIdx - 1, preset);

				TreeView.SelectedNode = this;
			}
		}

		private void renameItem_Click(object sender, EventArgs e) {
		}

		private void deleteItm_Click(object sender, EventArgs e) {
			deleteNode();
		}


		/// <summary>
		/// Writing the label into the preset and into the editor field keeps the tree, the settings
		/// object and the editor showing the same name.
		/// </summary>
		public override bool OnLabelEdit(string newLabel) {
			//tell the node to update
			SettingsObject.ViewName = newLabel;

			//update the name in the editor
			ViewPresetEditorControl editor = (ViewPresetEditorControl)GetSettingsControl();
			editor.SetNameField(newLabel);
			return true;
		}

		private void deleteNode() {
			//delete selected file
			DialogResult dr = KryptonMessageBox.Show(
				null,
				"Are you sure you want to delete?",
				"Delete Preset?",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question);

			// Nothing changes unless the user answers Yes; the preset leaves the settings before
			// the node leaves the tree.
			if ( dr == DialogResult.Yes ) {
				settings.RemovePreset(SettingsObject);
				Remove();
			}
		}

		/// <summary>
		/// F2 starts renaming, while Delete or Backspace starts the confirmed delete; unlike
		/// ImageOverlayNode, this override does not pass keys on to the base.
		/// </summary>
		public override void OnKeyDown(KeyEventArgs e) {
			if ( e.KeyCode == Keys.F2 ) {
				BeginEdit();
			} else if ( e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back ) {
				deleteNode();
			}
		}


	}
}
