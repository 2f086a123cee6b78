using System.Collections.Generic;
using System.Drawing;

using DispatchCore.UserManager;
using GPSHandler;
using SelvoRix;

namespace SettingsEditor.TreeNodes {
	/// <summary>
	/// Root "Geofences" node: one GeoFenceNode per fence of the settings, and a menu that adds a
	/// polygon fence or a route fence (routed by the given RouteRequestManager).
	/// </summary>
	public class MasterGeoFenceNode : SettingsTreeNode {
		private const string ADD_POLYGON_FENCE = "Add Polygon Fence";
		private const string ADD_ROUTE_FENCE = "Add Route Fence";

		private GPSFileSettings settings;
		private ContactSettings contactSettings;
		private DispatchSubscriberList subscriberList;
		private RouteRequestManager routeRequestManager;

		public MasterGeoFenceNode(GPSFileSettings settings, ContactSettings contactSettings, DispatchSubscriberList subscriberList,
			RouteRequestManager routeRequestManager, string imageKey)
			: base("Geofences") {
			this.settings = settings;
			this.contactSettings = contactSettings;
			this.subscriberList = subscriberList;
			this.routeRequestManager = routeRequestManager;
			ImageKey = imageKey;

			//add nodes for the existing fences, plain and route
			foreach ( GeoFenceData data in settings.GeoFenceData ) {
				AddNode(createFenceNode(data));
			}

			AddMenuItem(ADD_POLYGON_FENCE);
			AddMenuItem(ADD_ROUTE_FENCE);
			OnTreeNodeMenuItemClicked += new OnTreeNodeMenuItemClickedDel(MasterGeoFenceNode_OnTreeNodeMenuItemClicked);
		}

		void MasterGeoFenceNode_OnTreeNodeMenuItemClicked(string item) {
			//default to the middle of the USA, where the editors' maps start
			double lat = 39.5;
			double lng = -98.35;

			if ( item == ADD_POLYGON_FENCE ) {
				addFence(new GeoFenceData("New Geofence", Color.Red, new PointDoubleData[] {
					new PointDoubleData(lat - 1, lng - 1), new PointDoubleData(lat - 1, lng + 1),
					new PointDoubleData(lat + 1, lng + 1), new PointDoubleData(lat + 1, lng - 1) }));
			} else if ( item == ADD_ROUTE_FENCE ) {
				RouteData segment = new RouteData(new List<PointDoubleData> { new PointDoubleData(lat, lng - 1), new PointDoubleData(lat, lng + 1) });
				addFence(new GeoFenceRouteData("New Route Fence", Color.Red, new RouteData[] { segment }, 0.25));
			}
		}

		private GeoFenceNode createFenceNode(GeoFenceData data) {
			return new GeoFenceNode(data, contactSettings, settings, subscriberList, routeRequestManager);
		}

		private void addFence(GeoFenceData data) {
			// As for an overlay: into the settings first, then the node, shown selected.
			settings.AddGeofence(data);

			GeoFenceNode node = createFenceNode(data);
			AddNode(node);
			Expand();
			TreeView.SelectedNode = node;
		}
	}
}
