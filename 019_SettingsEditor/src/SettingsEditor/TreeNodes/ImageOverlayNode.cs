/*
 * Tree node for one image overlay, labelled with the file name of its image path and backed by an
 * ImageOverlayEditor. The editor's OnRenamed event updates the label and the delete menu text. The
 * Delete menu item and the Delete or Backspace key ask for confirmation, then remove the overlay
 * from GPSFileSettings and the node from the tree.
 */
using System;

using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using SelvoRix;

namespace SettingsEditor.TreeNodes {
	public class ImageOverlayNode : SimpleSettingsTreeNode<ImageOverlayData> {
		private GPSFileSettings settings;
		private MenuItem deleteItm;
		public ImageOverlayNode(GPSFileSettings settings, ImageOverlayData data, string imageKey)
			: base(data.ImagePath, new UserControls.ImageOverlayEditor(settings, data), data) {

			// The full path is the fallback label, and any GetFileName exception is swallowed so
			// the path is shown as it is.
			string label = data.ImagePath;
			if ( data.ImagePath != "<No Image" ) {
				try {
					label = System.IO.Path.GetFileName(data.ImagePath);
				} catch {
				}
			}
			Text = label;

			ImageKey = imageKey;
			UserControls.ImageOverlayEditor editor = (SettingsEditor.UserControls.ImageOverlayEditor)GetSettingsControl();
			editor.OnRenamed += new Rename(editor_OnRenamed);

			this.settings = settings;
			// Label editing is off, so the name changes only through the editor's OnRenamed event.
			IsLabelEditable = false;
			ContextMenu cm = new ContextMenu();
			deleteItm = new MenuItem("Delete");
			deleteItm.Click += new EventHandler(deleteItm_Click);
			cm.MenuItems.Add(deleteItm);
			ContextMenu = cm;
		}

		void editor_OnRenamed(string newName) {
			this.Text = newName;
			// The menu text starts as plain "Delete" and gains the overlay name only after the
			// first rename.
			deleteItm.Text = "Delete overlay '" + this.Text + "'";
		}

		private void deleteNode() {
			//delete selected file
			DialogResult dr = KryptonMessageBox.Show(
				null,
				"Are you sure you want to delete?",
				"Delete Overlay?",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question);

			// Nothing changes unless the user answers Yes; the overlay leaves the settings before
			// the node leaves the tree.
			if ( dr == DialogResult.Yes ) {
				settings.RemoveImageOverlay(SettingsObject);
				Remove();
			}
		}
		void deleteItm_Click(object sender, EventArgs e) {
			deleteNode();
		}

		public override void OnKeyDown(KeyEventArgs e) {
			if ( e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back ) {
				deleteNode();
			}
			// Base handling runs after the delete check for every key.
			base.OnKeyDown(e);
		}


	}
}
