/*
 * Parent tree node for GPS view presets that builds one ViewPresetNode per entry in
 * settings.PresetsCopy. Its "Add View Preset" menu item creates a preset with a unique name and
 * adds it to the settings and then to the tree. The new node is then selected through the
 * SettingsEditorControl.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SettingsEditor.TreeNodes {
	public class MasterGPSViewPresetNode : SettingsTreeNode {
		private const string ADD_VIEW_PRESET = "Add View Preset";
		private SelvoRix.GPSFileSettings settings;
		private SettingsEditorControl view;

		public MasterGPSViewPresetNode(string name, SelvoRix.GPSFileSettings settings, SettingsEditorControl view, string imageKey)
			: base(name) {
			View = view;
			this.settings = settings;
			this.ImageKey = imageKey;

			AddMenuItem(ADD_VIEW_PRESET);
			OnTreeNodeMenuItemClicked += new OnTreeNodeMenuItemClickedDel(MasterGPSViewPresetNode_OnTreeNodeMenuItemClicked);

			//add the existing view presets
			List<SelvoRix.GPSViewPreset> presets = settings.PresetsCopy;
			ViewPresetNode node;
			foreach ( SelvoRix.GPSViewPreset preset in presets ) {
				node = new ViewPresetNode(settings, preset, imageKey);
				AddNode(node);
			}

		}

		void MasterGPSViewPresetNode_OnTreeNodeMenuItemClicked(string item) {
			// The preset enters the settings before its node enters the tree, and the node is
			// selected last.
			if ( item == ADD_VIEW_PRESET ) {
				//create a new preset
				SelvoRix.GPSViewPreset preset = createPreset();
				//create a new preset node
				ViewPresetNode node = createNode(preset);
				//add to the settings
				settings.AddPreset(preset);
				//add to the tree
				AddNode(node);
				View.SelectedTreeNode = node;
			}
		}

		private SettingsEditorControl View {
			get { return view; }
			set { view = value; }
		}


		/// <summary>
		/// New presets centre on CENTER_OF_USA at zoom 4, with its X used as latitude and its Y as
		/// longitude.
		/// </summary>
		private SelvoRix.GPSViewPreset createPreset() {

			double lat, lng;
			int zoom;

			lat = GPSDisplay.Constants.CENTER_OF_USA.X;
			lng = GPSDisplay.Constants.CENTER_OF_USA.Y;
			zoom = 4;

			//find a preset name
			int counter = 1;
			string presetName = "";
			// The counter only rises, and each candidate rescans every child while ignoring case.
			// With children "Preset 1" and "preset 2", it tries "Preset 1" and then "Preset 2",
			// and settles on "Preset 3". With only "Preset 2" present, "Preset 1" is taken.
			while ( string.IsNullOrEmpty(presetName) ) {
				presetName = "Preset " + counter;
				foreach ( TreeNode node in Nodes ) {
					if ( node.Text.ToLower().Equals(presetName.ToLower()) ) {
						counter++;
						presetName = "";
						break;
					}
				}
			}

			SelvoRix.GPSViewPreset preset = new SelvoRix.GPSViewPreset(
				presetName,
				lat,
				lng,
				zoom);

			return preset;

		}

		private ViewPresetNode createNode(SelvoRix.GPSViewPreset preset) {
			ViewPresetNode node = new ViewPresetNode(settings, preset, ImageKey);
			return node;
		}
	}
}
