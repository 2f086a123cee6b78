/*
 * Parent tree node labelled "Overlays" that holds one ImageOverlayNode per entry in
 * settings.ImageOverlayData and shows a LicensePanel as its own settings control. Its "Add Image
 * Overlay" menu item creates a placeholder overlay and registers it in the settings. It then adds
 * the overlay's node, expands this node and selects the new child.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using ComponentFactory.Krypton.Toolkit;
using SelvoRix;

namespace SettingsEditor.TreeNodes {
	public class MasterImageOverlayNode : SimpleSettingsTreeNode<object> {
		private const string ADD_IMAGE_OVERLAY = "Add Image Overlay";

		private GPSFileSettings settings;
		public MasterImageOverlayNode(GPSFileSettings settings, string imageKey)
			: base("Overlays", new LicensePanel(), null) {
			this.settings = settings;
			ImageKey = imageKey;

			//add nodes for the existing image overlay data
			List<ImageOverlayData> data = settings.ImageOverlayData;
			ImageOverlayNode node;
			foreach ( ImageOverlayData idata in data ) {
				node = createOverlayNode(idata);
				AddNode(node);
			}

			AddMenuItem(ADD_IMAGE_OVERLAY);
			OnTreeNodeMenuItemClicked += new OnTreeNodeMenuItemClickedDel(MasterImageOverlayNode_OnTreeNodeMenuItemClicked);

		}

		void MasterImageOverlayNode_OnTreeNodeMenuItemClicked(string item) {
			if ( item == ADD_IMAGE_OVERLAY ) {
				addImageOverlay();
			}
		}

		/// <summary>
		/// The two points lie one degree either side of 39.5, -98.35, giving (38.5, -99.35) and
		/// (40.5, -97.35), with "&lt;No Image&gt;" as the path.
		/// </summary>
		private ImageOverlayData createImageOverlayData() {
			//default to small map of the USA
			double lat = 39.5;
			double lng = -98.35;

			PointDoubleData center = new PointDoubleData(lat - 1, lng - 1);
			PointDoubleData corner2 = new PointDoubleData(lat + 1, lng + 1);

			ImageOverlayData data = new ImageOverlayData("<No Image>", center, corner2);
			return data;
		}


		private ImageOverlayNode createOverlayNode(ImageOverlayData data) {
			ImageOverlayNode node = new ImageOverlayNode(settings, data, ImageKey);
			return node;
		}

		/// <summary>
		/// The same data object goes to the settings and to the new node. Expand runs before
		/// selection so the new child is visible.
		/// </summary>
		private void addImageOverlay() {
			ImageOverlayData data = createImageOverlayData();
			settings.AddImageOverlay(data);

			ImageOverlayNode node = createOverlayNode(data);
			AddNode(node);
			Expand();
			TreeView.SelectedNode = node;
		}
	}
}
