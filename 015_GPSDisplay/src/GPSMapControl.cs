/*
 * Hosts a GMap.NET map in a Windows Forms user control and draws GPS subscribers, their routes and
 * history events, geofences, image overlays and place markers on it. Everything is drawn from one
 * tree of renderable groups in the map's Paint handler. Assigning DispatchController unhooks the
 * previous controller, clears and rebuilds every group, and wires the new GPS engine's events,
 * which then create, move and remove per-user GUI data kept in gpsUserMap. Selection and hover
 * state decide how each user's marker, route and history markers look. The bottom status strip is
 * refreshed from the selected user's most recent point, both on a one-second timer and on GPS
 * events. Mouse handlers select users and build the right-click menu, and shared collections are
 * locked one at a time while visibility and selection work is marshalled to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DispatchCore.UserManager;
using FileLogLib;
using GMap.NET;
using GMap.NET.MapProviders;
using Shared;
using TurboVUi;
using SelvoRix;
using DispatchCore;
using GPSDisplay.MapGUI;
using Selravel.GUI;
using GMap.NET.WindowsForms;
using GMap.NET.Internals;

namespace GPSDisplay
{
    public partial class GPSMapControl : UserControl, IDisposable
    {
        /// <summary>
        /// Raised after the clear-all menu action has removed every placemarker from the GPS engine
        /// and emptied the placemarker group.
        /// </summary>
        public event AllPlacemarkerCleared OnAllPlacemarkerCleared;
        /// <summary>
        /// Raised by CreatePlacemarkerUI for every marker it draws. That covers markers loaded from
        /// the engine, markers from the engine's add event, and the temporary preview shown while
        /// the add dialog is open.
        /// </summary>
        public event PlacemarkerAdded OnPlacemarkerAdded;
        /// <summary>
        /// Raised only by RemoveDynamicPlacemarkerGUI, and only when it found and removed a
        /// matching marker. The menu removal in placemarkerItem_Click does not raise it itself.
        /// </summary>
        public event PlacemarkerRemoved OnPlacemarkerRemoved;
        /// <summary>
        /// Carries the report type and the number of hours chosen in QuickReportsTimeDialog. This
        /// control runs no report itself; a subscriber must act on it.
        /// </summary>
        public event Action<QuickReport, int> OnQuickReportRequested;

        #region Fields

        /// <summary>
        /// Tooltip renderer is necessary to draw it manually.  Windows.Form.Tooltip
        /// does not seem to be able to draw above another usercontrol reliably.  It draws
        /// over the layered window controls.
        /// </summary>
        private ToolTipRenderer tooltipRenderer;

        /// <summary>
        /// Rebuilt from the engine's overlay data by LoadOverlays. Its images are drawn at ZOrder
        /// -99, just above geofences.
        /// </summary>
        private readonly RenderableGroup<IRenderable> imageOverlayGroup;  //Level 1
        private readonly RenderableGroup<IRenderable> geofenceGroup;      //Level 0
        private readonly RenderableGroup<IRenderable> placeMarkers;       //Level 4
        /// <summary>
        /// Root of the render tree and the only group that map_Paint renders and HitTest queries.
        /// The six other groups reach the screen only as its children.
        /// </summary>
        private readonly RenderableGroup<IRenderable> renderables;        //Level ?  render groups
        //all these below are inside the renderables group.
        private readonly RenderableGroup<IRenderable> routes;             //Level 2  users routes
        /// <summary>
        /// Holds one child group per GPS user, namely that user's PathMarkers of history event
        /// markers. CreateGUIForUser adds the child group and RemoveGUIForUser takes it out.
        /// </summary>
        private readonly RenderableGroup<RenderableGroup<HistoryEventMarker>> routeHistoryMarkers;  //Level 3 a group of groups.. each pushpin (one for each user)
        private readonly RenderableGroup<IRenderable> users;              //level 5  users - markers
        
        /// <summary>
        /// Maps each engine GPS user to its marker, route and path markers. Every access locks the
        /// dictionary itself, because engine callbacks and UI handlers both read and change it.
        /// </summary>
        private readonly Dictionary<GPSHandler.GPSUser, GPSUserGUIData> gpsUserMap;
        
        /// <summary>
        /// View used by GoToPreset(ViewItem) when no preset is given: zoom 4 at a point in the
        /// central United States.
        /// </summary>
        private readonly SelvoRix.GPSViewPreset DefaultPresetOfUS = new SelvoRix.GPSViewPreset("US", 38.8568201347436, -97.646484375, 4); 
        /// <summary>
        /// The tile cache present at construction, kept so ShouldCacheTiles can restore it after
        /// switching caching off has set PrimaryCache to null.
        /// </summary>
        private readonly PureImageCache originalPrimaryCache;

        /// <summary>
        /// Holds blink animations for user icons. StopBlinkingUser removes BlinkIconAnimation
        /// entries from it, and DisposeMap disposes it.
        /// </summary>
        private UserAnimationGroup animationGroup;
        /// <summary>
        /// These items are kept and reused. map_MouseUp clears the popup on every right click and
        /// adds these same instances back.
        /// </summary>
        private ToolStripMenuItem itmClearAllImageOverlay;
        private ToolStripMenuItem itmAddImageOverlay;
        private ToolStripMenuItem itmQuickReports;  // Position and Stopped from the desktop RTD
        /// <summary>
        /// Set on each right click from the clicked pixel. The add-placemarker and find-nearest
        /// actions read it after the popup has closed.
        /// </summary>
        private PointLatLng rightClickPosition;
        /// <summary>
        /// Backing field for Follow. While it is true, each ADD route update for the selected user
        /// recenters the view on all visible subscribers.
        /// </summary>
        private bool followUser = false;
        /// <summary>
        /// Created lazily by ShowAddressLookupForm, and created again after the form is disposed or
        /// has no window.
        /// </summary>
        private AddressLookupForm addressLookupForm = null;
        /// <summary>
        /// One marker reused for every lookup result. It is added to placeMarkers when a location
        /// arrives and removed when the form reports a null location.
        /// </summary>
        private AddressLookupMarker addressLookupMarker=null;

        /// <summary>
        /// Taken from the controller's GPS engine each time DispatchController is set. The map
        /// therefore shares visibility state with every other user of that engine.
        /// </summary>
        private GPSHandler.SubscriberGPSVisibilityManager visibilityManager;
        private MapType mapType;
        private IDispatchControl control;
        /// <summary>
        /// Backing fields for HoveredUser and SelectedUser. Their setters change the user's visuals
        /// before storing the value, so code outside them should go through the properties.
        /// </summary>
        private TurboVUi.User hoveredUser;
        private TurboVUi.User selectedUser;

        /// <summary>
        /// Limit for clock skew. A last point stamped up to this far in the future shows as "Just
        /// now"; anything further ahead is reported as a wrong gateway clock.
        /// </summary>
        private static readonly TimeSpan TimeThresholdServer = TimeSpan.FromSeconds(30);
        #endregion

        /// <summary>
        /// Builds the groups and menu items and installs a NullDispatchControl, so
        /// DispatchController is never null. It then configures the map, hooks the paint and mouse
        /// handlers, and wires the status strip buttons.
        /// </summary>
        public GPSMapControl()
            : base()
        {
            ShowLastUpdated = true; //Unlike the properties below, this needs a default value.

            InitializeComponent();
            // Placemarker add and clear options are off unless the host turns this property on.
            ShowPlacemarkerRightClickOptions = false;

            // The root group receives no level number, unlike the six groups created below it.
            renderables = new RenderableGroup<IRenderable>(map);
            gpsUserMap = new Dictionary<GPSHandler.GPSUser, GPSUserGUIData>();
            animationGroup = new UserAnimationGroup();

            // Each child group gets the map and a level number: 0 for geofences up to 5 for user
            // markers.
            geofenceGroup = new RenderableGroup<IRenderable>(map, 0);
            imageOverlayGroup = new RenderableGroup<IRenderable>(map, 1);
            routes = new RenderableGroup<IRenderable>(map, 2);
            routeHistoryMarkers = new RenderableGroup<RenderableGroup<HistoryEventMarker>>(map, 3);
            placeMarkers = new RenderableGroup<IRenderable>(map, 4);
            users = new RenderableGroup<IRenderable>(map, 5);

            // Assigning DispatchController runs LoadGPSSettings, which clears and re-adds the
            // groups, so all the groups must exist before these lines. Because the setter throws
            // on null, later code can use DispatchController without checking it.
            RenderableSorter = new DefaultRenderableSorter();
            DispatchController = new NullDispatchControl();

            itmClearAllImageOverlay = new ToolStripMenuItem("Clear Place Markers");
            itmAddImageOverlay = new ToolStripMenuItem("Add Place Marker");
            itmQuickReports = new ToolStripMenuItem("Quick Reports");
            
            // Both entries of the Quick Reports submenu use the same flow: the hours dialog, then
            // OnQuickReportRequested with their own report type.
            var itmPositionReport = new ToolStripMenuItem("Position Report");
            itmPositionReport.Click += itmPositionReport_Click;
            var itmStoppedReport = new ToolStripMenuItem("Stopped Report");
            itmStoppedReport.Click += itmStoppedReport_Click;

            itmQuickReports.DropDownItems.Add(itmPositionReport);
            itmQuickReports.DropDownItems.Add(itmStoppedReport);

            itmAddImageOverlay.Click += itmAddImageOverlay_Click;
            itmClearAllImageOverlay.Click += itmClearAllImageOverlay_Click;

            // Captured before ShouldCacheTiles can ever null it, so turning caching back on has
            // something to restore.
            originalPrimaryCache = map.Manager.PrimaryCache;

            //Start out following off
            Follow = false;

            tooltipRenderer = new ToolTipRenderer(tooltip);

            // The single icon used by CreateHistoryEventMarker for every history event marker.
            GPSHistoryEventMarker =
                SelvoRix.CommonImages.GetImage(SelvoRix.CommonImageEnum.HistoryEvent);
            
            // These settings replace the designer's zoom limits of 2..2 with 1..20; the Zoom
            // setter clamps to this range from now on. The transparent center pen hides the map's
            // center cross.
            map.MapProvider = GoogleMapProvider.Instance;
            map.MinZoom = 1;
            map.MaxZoom = 20;
            map.Zoom = 4;
            map.Position = new PointLatLng(Constants.CENTER_OF_USA.X, Constants.CENTER_OF_USA.Y);
            map.DragButton = MouseButtons.Left;
            map.CenterPen = new Pen(Color.Transparent);
            map.HoldInvalidation = false;

            //painting it manually enables us to control what is in the front, because we were having problems with it drawing
            //over the tooltip
            this.map.Paint += new PaintEventHandler(map_Paint);

            // MouseDown selects a user on a left click. MouseUp builds the right-click menu, and
            // MouseLeave clears the hover state.
            this.map.MouseDown += new MouseEventHandler(map_MouseDown);
            this.map.MouseMove += new MouseEventHandler(map_MouseMove);
            this.map.MouseLeave += new EventHandler(map_MouseLeave);
            this.map.MouseUp += new MouseEventHandler(map_MouseUp);

            geofenceGroup.Name = "Geofence";
            imageOverlayGroup.Name = "Image Overlays";

            // Place markers and user markers get their own sorter, which orders overlapping items
            // within each of those groups.
            placeMarkers.RenderSorter = new DefaultRenderableSorter();
            placeMarkers.Name = "DynamicImageOverlays";
            routes.Name = "GPSMapRoutes";
            routeHistoryMarkers.Name = "GPSMapMarkers";
            users.RenderSorter = new DefaultRenderableSorter();
            users.Name = "GPSMapUsers";

            // The six groups become children of the root group; from here on, the root group is
            // what paints and hit-tests them.
            AddRenderable(routes);
            AddRenderable(routeHistoryMarkers);
            AddRenderable(users);
            AddRenderable(placeMarkers);
            AddRenderable(imageOverlayGroup);
            AddRenderable(geofenceGroup);

            // The copy button puts the selected user's details on the clipboard. The street view
            // button opens the latest position in a viewer form.
            gpsSubscriberStatus.CopyButton.Click += new EventHandler(CopyButton_Click);
            gpsSubscriberStatus.StreetViewButton.Click += new EventHandler(StreetViewButton_Click);

            ImageWrapper wrapper = new ImageWrapper(SelvoRix.CommonImages.GetMapBubble(MapBubble.RED));

            this.addressLookupMarker = new AddressLookupMarker(this.Map);

            // Fills the status strip once at startup. After this, the one-second timer and GPS
            // events keep it current.
            UpdateStatusToolbar();
        }

        /// <summary>
        /// Forwards the request to OnQuickReportRequested subscribers. With no subscribers, the
        /// choice made in the dialog is dropped.
        /// </summary>
        private void FireQuickReportRequest(QuickReport report, int hours)
        {
            if (OnQuickReportRequested != null)
            {
                OnQuickReportRequested(report, hours);
            }
        }

        /// <summary>
        /// Shows the hours dialog modally, owned by this control, and fires the request only on OK.
        /// The dialog is disposed whatever the user picks.
        /// </summary>
        private void ShowQuickReportDialog(string titleText, QuickReport type)
        {
            // Quick Report Dialog
            using (QuickReportsTimeDialog quickReportsTimeDialog = new QuickReportsTimeDialog())
            {
                quickReportsTimeDialog.Text = titleText;
                if (System.Windows.Forms.DialogResult.OK == quickReportsTimeDialog.ShowDialog(this))
                {
                    int hoursToExamine = quickReportsTimeDialog.HoursHistoryToExamine;

                    FireQuickReportRequest(type, hoursToExamine);
                }
            }
        }

        /// <summary>
        /// Stop report. It differs from the position report only in its title and the QuickReport
        /// value.
        /// </summary>
        void itmStoppedReport_Click(object sender, EventArgs e)
        {
            ShowQuickReportDialog("Stop Quick Report", QuickReport.Stop);
        }

        void itmPositionReport_Click(object sender, EventArgs e)
        {
            ShowQuickReportDialog("Location Quick Report", QuickReport.Location);
        }


        /// <summary>
        /// Throws on a null controller, then wraps the controller in DefaultDispatchControl.
        /// Assigning it runs the full reload in the DispatchController setter. A second selection
        /// handler is attached to the same event; it also marshals the new selection to the UI
        /// thread, and DisposeMap detaches both handlers.
        /// </summary>
        public GPSMapControl(SelvoRix.DispatchController controller)
            : this()
        {
            if (controller == null)
            {
                throw new ArgumentNullException("Dispatch controller cannot be null");
            }

            this.DispatchController = new DefaultDispatchControl(controller);
            this.DispatchController.OnSelectedUserChanged += new OnSelectedUserChangedDel(DispatchController_OnSelectedUserChanged);
        }

        /// <summary>
        /// Returns the manager taken from the GPS engine when DispatchController was last assigned.
        /// </summary>
        public GPSHandler.SubscriberGPSVisibilityManager SubscriberGPSVisibilityManager
        {
            get { return visibilityManager; }
        }

        private void TrackInvalid(string from)
        {
            TrackInvalid(from, Rectangle.Empty);
        }

        /// <summary>
        /// An empty rectangle repaints the whole map; otherwise only the given area is repainted.
        /// The string argument does not change what is invalidated.
        /// </summary>
        private void TrackInvalid(string from, Rectangle bounds)
        {
            if (!bounds.IsEmpty)
                map.Invalidate(bounds);
            else
                map.Invalidate();
        }

        /// <summary>
        /// Inverts the map's DisableFocusOnMouseEnter, so true means the map takes keyboard focus
        /// when the mouse enters it.
        /// </summary>
        public bool FocusOnHover
        {
            get
            {
                return !map.DisableFocusOnMouseEnter;
            }
            set
            {
                map.DisableFocusOnMouseEnter = !value;
            }
        }

        /// <summary>
        /// Zoom is applied first, and only when the preset asks for it; it goes through the
        /// clamping Zoom setter. The view is then recentered on the preset.
        /// </summary>
        public void GoToPreset(GPSViewPreset preset)
        {
            if(preset.UseZoom)
                this.Zoom = preset.Zoom;

            map.Position = new PointLatLng(preset.Lat, preset.Lng);
        }

        /// <summary>
        /// After a Yes, snapshots placeMarkers under its lock and removes each tagged placemarker
        /// from the engine and its fence logic from the condition manager. It then clears the whole
        /// group, raises OnAllPlacemarkerCleared and repaints.
        /// </summary>
        void itmClearAllImageOverlay_Click(object sender, EventArgs e)
        {
            if (DialogResult.Yes == ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show(this, "Are you sure you want to clear all placemarkers?", "Clear All Placemarkers", MessageBoxButtons.YesNo))
            {
                List<IRenderable> renders = null;

                lock (placeMarkers)
                {
                    renders = new List<IRenderable>(placeMarkers.ToArray());
                }

                foreach (IRenderable render in renders)
                {
                    // Entries that are not LabeledMarkerGUI are skipped here, but the Clear below
                    // still removes them.
                    if (render is LabeledMarkerGUI)
                    {
                        LabeledMarkerGUI marker = (LabeledMarkerGUI)render;
                        // Direct cast, so every LabeledMarkerGUI in this group must carry a
                        // PlacemarkerDataWrapper or null; a null tag is skipped.
                        PlacemarkerDataWrapper data = (PlacemarkerDataWrapper)marker.Tag;
                        if (data != null)
                        {
                            DispatchController.GPSController.RemovePlacemarker(data.placemarkerData);
                            DispatchController.GPSController.GeoFenceConditionManager.Remove(data.fenceLogic);
                        }
                    }
                }

                lock (placeMarkers)
                {
                    placeMarkers.Clear();
                }

                if (OnAllPlacemarkerCleared != null)
                {
                    OnAllPlacemarkerCleared();
                }

                TrackInvalid("Clear_Markers");
            }
        }

        /// <summary>
        /// Zooms to fit every listed user that has a most recent point. A null list is ignored, but
        /// a null entry throws before the view moves. If no listed user has a position, the
        /// rectangle has zero size at (0,0) and the view stays put.
        /// </summary>
        public void CenterUsers(IEnumerable<TurboVUi.User> users)
        {
            if(users == null)
                return;
            
            foreach (User user in users)
            {
                if (user == null)
                    throw new ArgumentNullException("cannot center on null user.");
            }

            RectLatLng bounds = GetRectFromUsers(users);

            if (!bounds.IsEmpty)
            {
                this.map.SetZoomToFitRect(bounds);
            }
        }

        public void FindNearestUsers(PointLatLng point, int numToFind)
        {
            FindNearestUsers(point.Lat, point.Lng, numToFind);
        }

        /// <summary>
        /// Keeps at most numUsersToFind users with a position, ranked by distance in km from the
        /// point. It zooms to them, hides every other known user and shows these; a lone result
        /// also becomes the selection. If at least as many users are requested as are known, all of
        /// them are taken, including users without a point. Assuming UserDistance orders by
        /// distance, asking for 2 among users at 5, 3, 8 and 1 km keeps 5 and 3, skips 8, then
        /// drops 5 for 1.
        /// </summary>
        public void FindNearestUsers(double lat, double lng, int numUsersToFind)
        {
            List<UserDistance> nearestDist = new List<UserDistance>();
            IDistanceMeasure measure = GMapsDistanceMeasurer.Instance;
            List<GPSHandler.GPSUser> gpsUsers = GetAllKnownUIUsers().ToList();

            // With numUsersToFind at 0 nothing is ever added, so the result is empty, the view
            // stays and every known user is hidden.
            if (numUsersToFind < gpsUsers.Count)
            {
                foreach (GPSHandler.GPSUser gpsUser in gpsUsers)
                {
                    var point = gpsUser.MostRecentPoint;
                    if (point != null)
                    {
                        double distance = measure.DistanceInKm(lat, lng, point.Point.Lat, point.Point.Lng);

                        if (nearestDist.Count < numUsersToFind)
                        {
                            nearestDist.Add(new UserDistance(gpsUser.User, distance));
                        }
                        else
                        {
                            List<UserDistance> overDist = nearestDist.Where(s => s.Distance > distance).ToList();
                            if (overDist.Count > 0)
                            {
                                // Sorts only the entries farther away than the current user and
                                // removes the last one, so the list never grows past the requested
                                // count.
                                overDist.Sort();
                                nearestDist.Remove(overDist[overDist.Count - 1]); //keep it small by only added elements as large
                                nearestDist.Add(new UserDistance(gpsUser.User, distance));
                            }
                        }
                    }
                }
            }
            else //there are less GPS users known then requested in the method.  add all of them
            {
                nearestDist.AddRange(gpsUsers.Select(s => new UserDistance(s.User, 0)));
            }

            List<User> nearUsers = nearestDist.Select(s => s.User).ToList();
            CenterUsers(nearUsers);

            //save time by not setting the visibliity to visible when it already is. This
            //reduces invalidation also.
            var toHide = gpsUsers.Where(s => !nearUsers.Contains(s.User)).Select(s => s.User);
            // toHide is a deferred query over gpsUsers and nearUsers, evaluated when the manager
            // enumerates it. Hiding runs before showing.
            visibilityManager.SetVisibilityForRange(toHide, false);
            visibilityManager.SetVisibilityForRange(nearUsers, true);

            if (nearUsers.Count == 1)
            {
                SelectedUser = nearUsers[0];
            }
        }

        /// <summary>
        /// Takes the right-click point, snapped to a user marker under it if there is one, and
        /// draws a preview marker while the dialog is open. The preview is removed afterwards
        /// whatever the result. On OK, the dialog's settings are written into data and handed to
        /// the engine. A permanent marker appears only if the engine raises OnPlacemarkerAdded,
        /// which this control handles with CreatePlacemarkerUI.
        /// </summary>
        void itmAddImageOverlay_Click(object sender, EventArgs e)
        {
            PlacemarkerData data = new PlacemarkerData();

            // The stored lat/lng is converted back to local pixels so PointToLatLngUserPositions
            // can hit-test user markers at that spot.
            GMap.NET.GPoint rightPoint = map.FromLatLngToLocal(rightClickPosition);
            PointLatLng pointLatLng = PointToLatLngUserPositions((int)rightPoint.X, (int)rightPoint.Y);
            data.lat = pointLatLng.Lat;
            data.lng = pointLatLng.Lng;
            // The fence logic is built from data as it stands before the dialog sets the name and
            // radius.
            var logic = createFenceFor(data);

            var pmarker = CreatePlacemarkerUI(new GPSHandler.PlacemarkerFence(data, logic));
            using (AddPlacemarkerDialog apd = new AddPlacemarkerDialog(this, pmarker ))
            {
                DialogResult res = apd.ShowDialog(this);
                // The preview is removed straight from the group, so no OnPlacemarkerRemoved is
                // raised for it.
                lock (placeMarkers)
                {
                    placeMarkers.Remove(pmarker);
                }

                if (res == DialogResult.OK)
                {
                    float opacity = (float)apd.Opacity;
                    double radius = apd.Radius;
                    IDistanceConvert converter = DistanceConvertUtil.GetConvertFor(DistanceUnit.Kilometer);
                    // A kilometer converter receives the dialog value together with the engine's
                    // display unit and returns the radius in kilometers.
                    double radiusKm = converter.Convert(radius, DispatchController.GPSController.DistanceConversion.OutputUnits);
                    MapBubble selected = apd.SelectedMapBubble;
                    data.imageEnum = selected;
                    data.name = apd.DisplayName;
                    data.opacity = opacity;
                    data.radiusKm = radiusKm;
                    try
                    {
                        DispatchController.GPSController.AddPlacemarker(data);
                    }
                    catch (System.IO.IOException)
                    {
                        ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show(this, "Run application in admin mode to add placemarkers, or give this user account write priveleges to " + SelvoRix.DispatchController.GetAllUsersAppDataDir(), "Failed to Add Placemarker", MessageBoxButtons.OK);
                    }
                }

                TrackInvalid("AddPlacemarker_click");
            }
        }

        /// <summary>
        /// Builds an inside-hit-test fence of data.RadiusKm around the placemarker's position. The
        /// circle is wrapped in a FenceHitCheck, and that is wrapped in a CompositeFenceCheck
        /// holding just that one check. The condition is named after ViewName, or after the bubble
        /// enum value's name when ViewName is null or empty.
        /// </summary>
        private GPSHandler.AbstractFenceConditionLogic createFenceFor(PlacemarkerData data)
        {
            var fcsettings = new FenceConditionFileSettings(
                    0,//id
                    new TurboVUi.User[0], 
                    "",
                    FenceType.HIT_TEST,
                    HitTestType.INSIDE);
            string name = "";
            if (string.IsNullOrEmpty(data.ViewName))
            {
                name = "" + data.imageEnum;
            }
            else name = data.ViewName;

            fcsettings.SetName(name);

            var circle = new GPSHandler.CircleGeoFence(
                "Marker", data.Lat, data.Lng, data.RadiusKm, new GMapsDistanceMeasurer());
            var hit = new GPSHandler.FenceHitCheck(circle, fcsettings);
            var logic = new GPSHandler.CompositeFenceCheck(circle,
                fcsettings,
                new GPSHandler.AbstractFenceConditionLogic[] { hit });

            return logic;
        }

        /// <summary>
        /// Returns the first labeled marker whose wrapped data Equals the given data, or null. It
        /// searches a snapshot taken under the lock.
        /// </summary>
        private LabeledMarkerGUI GetPlacemarkerFor(PlacemarkerData data)
        {
            IRenderable[] removables = null;
            lock (placeMarkers)
            {
                removables = placeMarkers.ToArray();
            }

            foreach (IRenderable render in removables)
            {
                if (render is LabeledMarkerGUI)
                {
                    LabeledMarkerGUI markerGUI = (LabeledMarkerGUI)render;
                    PlacemarkerDataWrapper wrapper = markerGUI.Tag as PlacemarkerDataWrapper;
                    if(wrapper != null)
                    {
                        var markerData = wrapper.placemarkerData;
                        if (markerData != null && markerData.Equals(data))
                        {
                            return markerGUI;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Removes the first labeled marker whose data Equals markerData and raises
        /// OnPlacemarkerRemoved with that marker's own data instance. The whole map is repainted
        /// even when nothing matched.
        /// </summary>
        public void RemoveDynamicPlacemarkerGUI(PlacemarkerData markerData)
        {
            LabeledMarkerGUI gui = GetPlacemarkerFor(markerData);

            IRenderable[] removables = null;
            lock (placeMarkers)
            {
                removables = placeMarkers.ToArray();
            }

            foreach(IRenderable render in removables)
            {
                if (render is LabeledMarkerGUI)
                {
                    LabeledMarkerGUI markerGUI = (LabeledMarkerGUI)render;
                    PlacemarkerDataWrapper wrapper = markerGUI.Tag as PlacemarkerDataWrapper;
                    if(wrapper != null)
                    {
                        var markerData2 = wrapper.placemarkerData;
                        if (markerData2 != null && markerData2.Equals(markerData))
                        {
                            // The lock is taken again because the search runs over a snapshot
                            // outside it.
                            lock (placeMarkers)
                            {
                                placeMarkers.Remove(render);
                            }

                            if (OnPlacemarkerRemoved != null)
                            {
                                OnPlacemarkerRemoved(markerData2);
                            }
                            break;
                        }
                    }
                }
            }
            
            TrackInvalid("Remove_Placemarker");
        }

        /// <summary>
        /// Creates a labeled bubble at the placemarker's position with the stored opacity and tags
        /// it with the data and fence logic. It adds the bubble to placeMarkers, repaints and
        /// raises OnPlacemarkerAdded.
        /// </summary>
        private LabeledMarkerGUI CreatePlacemarkerUI(GPSHandler.PlacemarkerFence markerFence)
        {
            PlacemarkerData data = markerFence.PlacemarkerData;
            Image image = SelvoRix.CommonImages.GetMapBubble(data.imageEnum);
            ImageWrapper wrapper = new ImageWrapper(image, data.opacity);

            LabeledMarkerGUI marker = new LabeledMarkerGUI(map, wrapper);
            marker.Position = new PointLatLng(data.Lat, data.Lng);
            marker.Text = data.ViewName;

            // Anchors the bubble's bottom-center on the point: a 20x34 image gets offset (-10,
            // -34).
            marker.RenderOffset = new Point(-wrapper.Width / 2, -wrapper.Height);
            // Clear-all, removal and lookup all rely on this tag to find the data and the fence
            // again.
            marker.Tag = new PlacemarkerDataWrapper(data, markerFence.Geofence);

            lock (placeMarkers)
            {
                placeMarkers.Add(marker);
            }

            TrackInvalid("Create_Placemarker");

            if (OnPlacemarkerAdded != null)
            {
                OnPlacemarkerAdded(data);
            }

            return marker;
        }

        private void DispatchController_OnSelectedUserChanged(TurboVUi.User user, SharedClientProperties assignedChannel)
        {
            // Marshalled to the UI thread, as control_OnSelectedUserChanged does.
            UIHandler.Instance.Invoke(() =>
            {
                this.SelectedUser = user;
            });
        }

        /// <summary>
        /// On any button release, the selected user's route is made opaque again after MouseDown
        /// made it transparent. A right click rebuilds the popup in this order: one selection item
        /// per other user under the cursor, then the placemarker options if enabled, then a removal
        /// item per visible placemarker hit, then quick reports, then the two address items.
        /// Separators divide the sections.
        /// </summary>
        private void map_MouseUp(object sender, MouseEventArgs e)
        {
            User originalSelect = this.SelectedUser;
            if (originalSelect != null)
            {
                GPSUserGUIData guiData = GetGUIDataFor(originalSelect);
                if (guiData != null)
                {
                    guiData.SelectedWithOpaqueRoute();
                }
            }

            if (e.Button == MouseButtons.Right)
            {
                this.rightclickPopup.Items.Clear();
                // Saved for itmAddImageOverlay_Click and findNearestItem_Click, which run after
                // the popup closes.
                this.rightClickPosition = map.FromLocalToLatLng(e.X, e.Y);
                List<UserMarker> markers = HitTestUsers(e.X, e.Y);
                List<LabeledMarkerGUI> placemarkers = HitTestPlacemarkers(e.X, e.Y);
                User selectedUser = SelectedUser;

                if (markers.Count > 0)
                {
                    foreach (UserMarker mark in markers)
                    {
                        // The currently selected user gets no item.
                        if (selectedUser == null || ((selectedUser != null) && !mark.GPSUser.User.IsEqualTo(selectedUser)))
                        {
                            UserMenuItem item = new UserMenuItem(mark.GPSUser.User);
                            item.Click += new EventHandler(itm_Click);
                            this.rightclickPopup.Items.Add(item);
                        }
                    }
                }

                if (this.DispatchController == null || (this.DispatchController != null))
                {
                    if (this.rightclickPopup.Items.Count > 0)
                    {
                        // A separator is added only after earlier items, so the menu never starts
                        // with a line.
                        this.rightclickPopup.Items.Add("-");
                    }

                    if (this.ShowPlacemarkerRightClickOptions)
                    {
                        rightclickPopup.Items.Add(itmAddImageOverlay);
                        rightclickPopup.Items.Add(itmClearAllImageOverlay);
                    }

                    if (placemarkers.Count > 0)
                    {
                        this.rightclickPopup.Items.Add("-");
                        // Numbering counts every placemarker hit, visible or not; with the second
                        // hit hidden, the third unnamed one is still called "Remove marker 3".
                        int i = 1;

                        foreach (LabeledMarkerGUI marker in placemarkers)
                        {
                            if (marker.IsVisible)
                            {
                                string text = "";
                                if (string.IsNullOrEmpty(marker.Text))
                                {
                                    text = "Remove marker " + i;
                                }
                                else
                                {
                                    text = "Remove " + marker.Text;
                                }
                                PlacemarkerMenuItem item = new PlacemarkerMenuItem(marker, text);
                                item.Click += new EventHandler(placemarkerItem_Click);
                                this.rightclickPopup.Items.Add(item);
                            }
                            i++;
                        }
                    }
                }
                if (this.rightclickPopup.Items.Count > 0)
                {
                    this.rightclickPopup.Items.Add("-");
                }
                rightclickPopup.Items.Add(itmQuickReports);
                // The submenu stays in the menu but is greyed out until a subscriber is selected.
                itmQuickReports.Enabled = (SelectedUser != null);
                if (SelectedUser != null)
                {
                    var txt = SelectedUser.ToDisplayString();
                    itmQuickReports.Text = "Quick Reports (" + txt + ")";
                }
                else
                {
                    itmQuickReports.Text = "Quick Reports (select a subscriber)";
                }

                this.AddReverseGeocodeMenuItem(e.X, e.Y);
                this.AddFindAddressMenuItem();

                // e.X and e.Y are map coordinates. The map is docked at this control's origin, so
                // they also serve as control coordinates.
                rightclickPopup.Show(this, new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Off by default (set in the constructor). When true, the right-click menu offers adding
        /// and clearing placemarkers.
        /// </summary>
        public bool ShowPlacemarkerRightClickOptions { get; set; }
       

        /// <summary>
        /// Asks how many users to find and runs FindNearestUsers around the last right-click point.
        /// </summary>
        private void findNearestItem_Click(object sender, EventArgs e)
        {
            using (FindNearestDialog dialog = new FindNearestDialog())
            {
                if (DialogResult.OK == dialog.ShowDialog())
                {
                    int numUsersToLocate = dialog.UsersToFind;
                    FindNearestUsers(rightClickPosition, numUsersToLocate);
                }
            }
        }

        /// <summary>
        /// Converts a local pixel to lat/lng, snapping to a user marker under it. The selected
        /// user's marker wins, then the hit marker with the highest ZOrder; the raw map position is
        /// used only when no user marker is hit.
        /// </summary>
        private PointLatLng PointToLatLngUserPositions(int localX, int localY)
        {
            List<UserMarker> markers = HitTestUsers(localX, localY);
            if (markers.Count > 0)
            {
                User selected = SelectedUser;
                if (selected != null)
                {
                    UserMarker first = markers.Where(s => s.GPSUser.User == selected).FirstOrDefault();
                    if (first != null)
                    {
                        return first.Position;
                    }
                }
                //if there were not any selected users in the list, then just use the one with the top Z order.
                long biggestZ = markers.Max(s => s.ZOrder);
                //technically we could optimize here and save the point first time as a field, but to be
                //safe we perform another iteration. This makes the code easier to read.
                UserMarker u = markers.Where(s => s.ZOrder == biggestZ).First();
                if (u != null)
                {
                    return u.Position;
                }
                else
                {
                    return markers[0].Position;
                }
            }
            else
                return map.FromLocalToLatLng(localX, localY);
        }

        /// <summary>
        /// Adds a new "Find Address" item on every menu build. It opens the lookup form without a
        /// starting location.
        /// </summary>
        private void AddFindAddressMenuItem()
        {
            ToolStripMenuItem itmFindAddress = new ToolStripMenuItem("Find Address");
            itmFindAddress.Click += new EventHandler(findAddressItem_Click);
            this.rightclickPopup.Items.Add(itmFindAddress);
        }

        private void findAddressItem_Click(object sender, EventArgs e)
        {
            var adressForm = ShowAddressLookupForm();
        }

        /// <summary>
        /// Picks the location to look up with the same priority as PointToLatLngUserPositions: the
        /// selected user under the cursor, then the topmost hit user, then the clicked point. It
        /// adds a menu item carrying that location. Without a user, the label shows the point to
        /// three decimals, such as (38.857, -97.646).
        /// </summary>
        private void AddReverseGeocodeMenuItem(int localX, int localY)
        {
            PointLatLng clickLocation = map.FromLocalToLatLng(localX, localY);
            PointLatLng location = clickLocation;
            List<UserMarker> markers = HitTestUsers(localX, localY);

            //step 1.  if the selected user is in there, use him.
            UserMarker selectedMarker = null;
            foreach (var userMarker in markers)
            {
                UserMarker mark = userMarker;
                if (mark.GPSUser.User == selectedUser)
                {
                    selectedMarker = mark;
                    break;
                }
            }

            if (selectedMarker == null)
            {
                //step 2.  if we didn't find him, the topmost user rendered wins.
                int highest = int.MinValue;
                foreach (var userMarker in markers)
                {
                    UserMarker mark = userMarker;
                    if (mark.ZOrder > highest)
                    {
                        highest = mark.ZOrder;
                        selectedMarker = mark;
                    }
                }
            }

            string text;
            if (selectedMarker != null)
            {
                location = selectedMarker.Position;
                text = "Address of " + selectedMarker.GPSUser.User + ":";
            }
            else
            {
                text = "Address of (" + string.Format("{0:f3}", location.Lat)
                        + ", " + string.Format("{0:f3}", location.Lng) + ")";
            }

            GeocodeMenuItem itmGeocode = new GeocodeMenuItem("What's this address? (Find nearest radio)",
                text, location.Lat, location.Lng);
            itmGeocode.Click += new EventHandler(geocodeItem_Click);
            this.rightclickPopup.Items.Add(itmGeocode);
        }

        /// <summary>
        /// Uses the point stored in the item when the menu was built, not the current mouse
        /// position.
        /// </summary>
        private void geocodeItem_Click(object sender, EventArgs e)
        {
            GeocodeMenuItem item = sender as GeocodeMenuItem;
            PointLatLng point = item.ClickedPoint;
            var adressForm = ShowAddressLookupForm();

            adressForm.FindAddressForLocation(point.Lat, point.Lng);
        }

        /// <summary>
        /// Returns the single lookup form. A new form is built when there is none, when it has no
        /// window yet, or when it is disposed, and only new forms get the location-change handler.
        /// The form is shown modeless with this control as owner if it is hidden.
        /// </summary>
        private AddressLookupForm ShowAddressLookupForm()
        {
            if(addressLookupForm == null || !addressLookupForm.Created || addressLookupForm.IsDisposed)
            {
                var gpsController = DispatchController.GPSController;
                addressLookupForm = new AddressLookupForm(
                    gpsController.Geocoder,
                     DispatchController.GPSController.SubscriberGPSStatusManager, gpsController.DistanceConversion, this.visibilityManager
                    );
                addressLookupForm.OnAddressLocationChange += addressLookupForm_OnAddressLocationChange;
            }

            if (!addressLookupForm.Visible)
            {
                addressLookupForm.Show(this);
            }

            return addressLookupForm;
        }

        /// <summary>
        /// A null AddressLocation means the form is closing, and the marker is taken off the map.
        /// Any other location except exactly (0,0) sets the marker's street text and position and
        /// draws an arrow to the selected subscriber's status position. With no selected subscriber
        /// there is no arrow. The view is then zoomed to the address and the marker is put in
        /// placeMarkers. A (0,0) result leaves everything as it was.
        /// </summary>
        private void addressLookupForm_OnAddressLocationChange()
        {
            var addressForm = this.addressLookupForm; //for clarity below.

            if (addressForm.AddressLocation == null) //user is closing the form.  remove the marker.
            {
                placeMarkers.Remove(addressLookupMarker);
            }
            else
            {
                double lat = addressForm.AddressLocation.Lat;
                double lng = addressForm.AddressLocation.Lon;
                
                if (lat != 0 || lng != 0)
                {
                    addressLookupMarker.Text = addressForm.Street;
                    addressLookupMarker.Position = new GMap.NET.PointLatLng(
                        addressForm.AddressLocation.Lat,
                        addressForm.AddressLocation.Lon);

                    if (addressForm.SelectedUser == null)
                    {
                        addressLookupMarker.ArrowToPosition = null;
                        addressLookupMarker.ArrowText = "";
                    }
                    else
                    {
                        var subscriberPositionInfo = 
                            DispatchController.GPSController.SubscriberGPSStatusManager.GetStatus(addressForm.SelectedUser);

                        addressLookupMarker.ArrowToPosition = subscriberPositionInfo;
                        addressLookupMarker.ArrowText = addressForm.SelectedDistance;
                    }
                    
                    map.SetZoomToFitRect(this.GetAddressLookupFocusRect());

                    placeMarkers.Add(addressLookupMarker);
                }
            }

            TrackInvalid("addressLookupForm_OnAddressLocationChange");
        }

        /// <summary>
        /// With a selected user who has a status, returns the smallest box holding both the user
        /// and the address. For a user at (40, -100) and an address at (39, -98) that is left -100,
        /// top 40, right -98, bottom 39. Otherwise it returns a zero-size box on the address.
        /// </summary>
        private RectLatLng GetAddressLookupFocusRect()
        {
            //user is selected! we need to zoom between the address point and the user
            if (addressLookupForm.SelectedUser != null)
            {
                var positionInfo = DispatchController.GPSController.SubscriberGPSStatusManager.GetStatus(addressLookupForm.SelectedUser);

                if (positionInfo != null)
                {
                    double minlat, minlng, maxlat, maxlon;
                    minlat = Math.Min(positionInfo.Lat, addressLookupForm.AddressLocation.Lat);
                    minlng = Math.Min(positionInfo.Lon, addressLookupForm.AddressLocation.Lon);
                    maxlat = Math.Max(positionInfo.Lat, addressLookupForm.AddressLocation.Lat);
                    maxlon = Math.Max(positionInfo.Lon, addressLookupForm.AddressLocation.Lon);
                    return RectLatLng.FromLTRB(minlng, maxlat, maxlon, minlat);
                }
            }

            //user not selected, just zoom on the address.  A 0 width and height rectangle seems to work just fine.
            return new RectLatLng(addressLookupForm.AddressLocation.Lat, addressLookupForm.AddressLocation.Lon, 0, 0);
        }

        /// <summary>
        /// Finds the menu item's marker by reference in a snapshot. It removes the marker from the
        /// group and its fence logic from the condition manager, then asks the engine to remove the
        /// data.
        /// </summary>
        private void placemarkerItem_Click(object sender, EventArgs e)
        {
            PlacemarkerMenuItem item = (PlacemarkerMenuItem)sender;
            PlacemarkerData data = null;
            IRenderable[] removables = null;

            lock (placeMarkers)
            {
                removables = placeMarkers.ToArray();
            }

            foreach (IRenderable render in removables)
            {
                if (render is LabeledMarkerGUI)
                {
                    LabeledMarkerGUI markerGUI = (LabeledMarkerGUI)render;

                    if (markerGUI == item.Marker)
                    {
                        lock (placeMarkers)
                        {
                            placeMarkers.Remove(render);
                        }

                        PlacemarkerDataWrapper wrapper = (PlacemarkerDataWrapper)markerGUI.Tag;
                        if (wrapper != null)
                        {
                            data = (PlacemarkerData)wrapper.placemarkerData;
                            DispatchController.GPSController.GeoFenceConditionManager.Remove(wrapper.fenceLogic);
                        }

                        break;
                    }
                }
            }

            DispatchController.GPSController.RemovePlacemarker(data);
            TrackInvalid("placemarkerItem_Click");
        }

        /// <summary>
        /// Selecting from the menu changes only this map's selection; unlike a left click, it is
        /// not copied to DispatchController.SelectedUser.
        /// </summary>
        private void itm_Click(object sender, EventArgs e)
        {
            UserMenuItem item = (UserMenuItem)sender;
            this.SelectedUser = item.User;
        }

        /// <summary>
        /// Acts only when the flag actually changes, so repeated status events do not stack blink
        /// animations. Entering emergency starts an endless blink, and leaving it removes every
        /// blink for the user. Users without GUI data are ignored.
        /// </summary>
        public void SetEmergencyFor(bool emergencyMode, TurboVUi.User user)
        {
            GPSUserGUIData guiData = GetGUIDataFor(user);

            if (guiData != null)
            {
                if (guiData.UserMarker.EmergencyMode != emergencyMode)
                {
                    guiData.UserMarker.EmergencyMode = emergencyMode;
                    if (emergencyMode)
                    {
                        BlinkUserForever(user);
                    }
                    else
                    {
                        StopBlinkingUser(user);
                    }
                }
            }
        }

        /// <summary>
        /// These switches are read from the GPS engine. Without one, available users are shown,
        /// unavailable users are hidden and the selected user is shown.
        /// </summary>
        private bool ShowAvailableUsers
        {
            get
            {
                if (DispatchController.GPSController != null)
                {
                    return DispatchController.GPSController.DisplayAvailableUsers;
                }

                return true;
            }
        }

        private bool ShowUnavilableUsers
        {
            get
            {
                if (DispatchController.GPSController != null)
                {
                    return DispatchController.GPSController.DisplayUnavailableUsers;
                }

                return false;
            }
        }

        private bool ShowSelectedUser
        {
            get
            {
                if (DispatchController.GPSController != null)
                {
                    return DispatchController.GPSController.DisplaySelectedUser;
                }

                return true;
            }
        }

        /// <summary>
        /// The selected user is shown with the selected look whenever the engine's
        /// DisplaySelectedUser is on, even if the visibility manager hides it. Otherwise the
        /// manager's flag decides. A visible selected user still gets the selected look, and a
        /// hidden user loses its marker, path markers and route. Example: selected,
        /// DisplaySelectedUser off and hidden by the manager means fully hidden. Only the marker's
        /// bounds are repainted.
        /// </summary>
        private void UpdateMarkerVisibility(TurboVUi.User user)
        {
            GPSUserGUIData guiData = GetGUIDataFor(user);

            if (guiData != null)
            {
                bool userVisible = visibilityManager.IsVisible(user);
                bool isSelected = this.SelectedUser != null && this.SelectedUser.IsEqualTo(user);

                if(isSelected && this.ShowSelectedUser)
                {
                    guiData.UserMarker.IsVisible = true;
                    guiData.Select(this.ShowEvents, this.ShowRoutes);
                }
                else if (userVisible)
                {
                    guiData.UserMarker.IsVisible = true;
                    if(isSelected)
                    {
                        guiData.Select(this.ShowEvents, this.ShowRoutes);
                    }
                }
                else
                {
                    guiData.UserMarker.IsVisible = false;
                    guiData.PathMarkers.IsVisible = false;
                    guiData.RouteGUI.IsVisible = false;
                }

                TrackInvalid("UpdateMarkerVisiblity", guiData.UserMarker.InvadateBounds);
            }
        }

        /// <summary>
        /// Collects matches from the group's copy first and removes them afterwards, so the group
        /// is not changed during enumeration. Both timed and endless blinks for the user are
        /// removed.
        /// </summary>
        public void StopBlinkingUser(TurboVUi.User userToStop)
        {
            List<UserAnimation> removals = new List<UserAnimation>();
            foreach (UserAnimation anim in animationGroup.AnimationCopy)
            {
                if (anim is BlinkIconAnimation && anim.UserMarker != null
                    && anim.UserMarker.GPSUser.User.IsEqualTo(userToStop))
                {
                    removals.Add(anim);
                }
            }

            foreach (UserAnimation anim in removals)
            {
                animationGroup.Remove(anim);
            }
        }

        /// <summary>
        /// Starts an endless blink. Within this control, StopBlinkingUser is what removes it.
        /// </summary>
        public void BlinkUserForever(TurboVUi.User userToBlink)
        {
            GPSUserGUIData guiData = GetGUIDataFor(userToBlink);

            if (guiData != null)
            {
                BlinkIconAnimation anim = BlinkIconAnimation.CreateInfiniteBlink(guiData.UserMarker);
                animationGroup.Add(anim);
            }
        }

        /// <summary>
        /// Blinks for secondsToBlink seconds. Users without GUI data are ignored.
        /// </summary>
        public void BlinkUser(TurboVUi.User userToBlink, int secondsToBlink)
        {
            GPSUserGUIData guiData = GetGUIDataFor(userToBlink);

            if (guiData != null)
            {
                BlinkIconAnimation anim = new BlinkIconAnimation(guiData.UserMarker, TimeSpan.FromSeconds(secondsToBlink));
                animationGroup.Add(anim);
            }
        }

        /// <summary>
        /// Turning caching off sets the map's primary cache to null. Turning it on restores the
        /// cache captured at construction, but only if the current one is null, so a cache
        /// installed in between is kept.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShouldCacheTiles
        {
            get
            {
                return shouldCacheTiles;
            }
            set
            {
                shouldCacheTiles = value;
                if (shouldCacheTiles && map.Manager.PrimaryCache == null)
                {
                    map.Manager.PrimaryCache = originalPrimaryCache;
                }
                else if (!shouldCacheTiles)
                {
                    map.Manager.PrimaryCache = null;
                }
            }
        }

        /// <summary>
        /// Steps up one level, capped at ZoomMax: 19.5 with a maximum of 20 becomes 20.
        /// </summary>
        public void ZoomIn()
        {
            double max = Math.Min(ZoomMax, Zoom + 1);
            Zoom = max;
        }

        /// <summary>
        /// Steps down one level, floored at ZoomMin: 1.4 with a minimum of 1 becomes 1.
        /// </summary>
        public void ZoomOut()
        {
            double min = Math.Max(ZoomMin, Zoom - 1);
            Zoom = min;
        }

        /// <summary>
        /// A null preset falls back to the built-in US view, whose zoom is applied without checking
        /// UseZoom.
        /// </summary>
        public void GoToPreset(ViewItem preset)
        {
            if (preset != null)
            {
                if (preset.UseZoom)
                    this.Zoom = preset.Zoom;
                map.Position = new PointLatLng(preset.Lat, preset.Lng);
            }
            else
            {
                this.Zoom = DefaultPresetOfUS.Zoom;
                map.Position = new PointLatLng(DefaultPresetOfUS.Lat, DefaultPresetOfUS.Lng);
            }
        }


        [Browsable(false)]
        public HistoryEventMarker ToolTipMarker { get; set; }

        /// <summary>
        /// Leaving the map removes the hover look from the hovered user, unless that user is
        /// selected.
        /// </summary>
        private void map_MouseLeave(object sender, EventArgs e)
        {
            HoveredUser = null;
        }


        private bool shouldCacheTiles = true;
        public System.Drawing.Image GPSHistoryEventMarker { get; set; }

        /// <summary>
        /// Sets the map's tile access mode and the text drawn on missing tiles. In CacheOnly mode
        /// tiles can come only from the local cache, so a gap means the offline map is missing; in
        /// other modes the download is blamed.
        /// </summary>
        public AccessMode Mode
        {
            get
            {
                return this.map.Manager.Mode;
            }
            set
            {
                this.map.Manager.Mode = value;
                if (this.map.Manager.Mode == AccessMode.CacheOnly)
                {
                    this.map.EmptyTileText = "Offline map not installed.";
                }
                else
                {
                    this.map.EmptyTileText = "Cannot download map from internet.";
                }
            }
        }

        public PointLatLng Position
        {
            get
            {
                return map.Position;
            }
            set
            {
                map.Position = value;
            }
        }

        /// <summary>
        /// Stores the type and swaps in the provider that MapTypeUtil returns for it. The getter
        /// returns the stored value, so a provider set directly through MapProvider does not change
        /// it.
        /// </summary>
        public MapType MapType
        {
            get
            {
                return mapType;
            }
            set
            {
                mapType = value;
                MapProvider = SelvoRix.MapTypeUtil.GetMapProviderFor(mapType);
            }
        }

        /// <summary>
        /// Wraps the shared history icon and offsets it by half the wrapper's width and height, so
        /// the icon's center sits on the point.
        /// </summary>
        private HistoryEventMarker CreateHistoryEventMarker(TurboVUi.HistoryEventV2 evt, DateTime utcReceived, PointLatLng point, GPSHandler.GPSRoute route)
        {
            ImageWrapper wrapper = new ImageWrapper(GPSHistoryEventMarker, 1, .75);
            HistoryEventMarker marker = new HistoryEventMarker(map, wrapper, evt, utcReceived, route);
            marker.Position = point;
            marker.RenderOffset = new Point(-wrapper.Width / 2, -wrapper.Height / 2);
            return marker;
        }

        /// <summary>
        /// Whether history events are drawn for a selected or hovered user. Off when there is no
        /// GPS engine.
        /// </summary>
        private bool ShowEvents
        {
            get
            {
                if (DispatchController.GPSController != null)
                {
                    return DispatchController.GPSController.ShowEvents;
                }

                return false;
            }
        }

        /// <summary>
        /// Whether routes are drawn for a selected or hovered user. Off when there is no GPS
        /// engine.
        /// </summary>
        private bool ShowRoutes
        {
            get
            {
                if (DispatchController.GPSController != null)
                {
                    return DispatchController.GPSController.ShowRoutes;
                }

                return false;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDispatchControl DispatchController
        {
            get
            {
                return control;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Value");
                }

                if (control != null)
                {
                    control.OnSelectedUserChanged -= control_OnSelectedUserChanged;
                    // The field still holds the old engine's manager at this point.
                    visibilityManager.OnGPSVisibilityChanged -= GPSVisibilityManager_OnGPSVisibilityChanged;
                    control.DispatchSubscriberList.OnStatusChange -= DispatchSubscriberList_OnStatusChange;
                    // LoadGPSSettings below detaches from the new controller's GPS engine only.
                    if (control.GPSController != null)
                    {
                        DetachGPSController(control.GPSController);
                    }
                }

                control = value;
                LoadGPSSettings();

                if (control != null)
                {
                    // LoadGPSSettings has just emptied the user map, so this mostly records the
                    // user and refreshes the status strip; the visuals are applied when the user's
                    // GUI is built.
                    User selectedUser = DispatchController.SelectedUser;
                    if (selectedUser != null)
                    {
                        this.SelectedUser = selectedUser;
                    }

                    control.OnSelectedUserChanged += control_OnSelectedUserChanged;
                    control.DispatchSubscriberList.OnStatusChange += DispatchSubscriberList_OnStatusChange;
                    // The controller's GPS engine keeps the visibility (the console's subscriber
                    // list shows and hides users through it too).
                    visibilityManager = control.GPSController.SubscriberGPSVisibilityManager;
                    visibilityManager.OnGPSVisibilityChanged += GPSVisibilityManager_OnGPSVisibilityChanged;
                }

                gpsSubscriberStatus.StreetViewButton.Visible = (control == null || control != null);

                // Builds GUI data for every engine user. CreateGUIForUser gives the recorded
                // selected user its selected look.
                UpdateUserMarkers();

                TrackInvalid("DispatchController");
            }
        }

        private void SubscriberGPSStatusManager_OnStatusCleared(GPSHandler.SubscriberGPSStatusManager obj)
        {
            UpdateStatusToolbar();
        }

        /// <summary>
        /// A status change can affect both the strip's text and whether the user is drawn.
        /// </summary>
        private void SubscriberGPSStatusManager_OnStatusChanged(GPSHandler.SubscriberGPSStatusEventArgs obj)
        {
            UpdateStatusToolbar();
            UpdateMarkerVisibility(obj.User);
        }

        /// <summary>
        /// For each engine user without GUI data, it creates the GUI data and copies the engine's
        /// route-tracking minutes into the user's route history. It also starts emergency blinking
        /// if the subscriber list reports an emergency. Every user, new or existing, then gets the
        /// engine's status manager attached to its marker.
        /// </summary>
        private void UpdateUserMarkers()
        {
            foreach (var gpsUser in DispatchController.GPSController.GPSUsers)
            {
                bool somethingmissing = false;
                lock (gpsUserMap)
                {
                    somethingmissing = !gpsUserMap.ContainsKey(gpsUser);
                }
                if (somethingmissing)
                {
                    CreateGUIForUser(gpsUser);

                    // Copied only for newly added users; existing ones keep their current value.
                    gpsUser.RouteHistory.MinutesToTrackRoutes = DispatchController.GPSController.MinutesToTrackRoutes;

                    DispatchCore.UserManager.DispatchSubscriberStatus status = DispatchController.DispatchSubscriberList.GetUserStatus(gpsUser.User);
                    GPSUserGUIData guiData = GetGUIDataFor(gpsUser);

                    if (guiData != null && status != null)
                    {
                        if (status.HasEmergency)
                        {
                            SetEmergencyFor(status.HasEmergency, gpsUser.User);
                        }
                    }
                }

                var userGuiData = GetGUIDataFor(gpsUser);
                userGuiData.UserMarker.SetGPSStatusManager(DispatchController.GPSController.SubscriberGPSStatusManager);
            }
        }

        /// <summary>
        /// Applies the subscriber's emergency state and visibility. A changed name is copied into
        /// the GPS user's User object, and only then is the strip refreshed.
        /// </summary>
        private void DispatchSubscriberList_OnStatusChange(DispatchCore.UserManager.DispatchSubscriberStatus status)
        {
            SetEmergencyFor(status.HasEmergency, status.User);
            UpdateMarkerVisibility(status.User);

            var gpuGUIData = GetGUIDataFor(status.User);
            if (gpuGUIData != null && gpuGUIData.GPSUser.User.name != status.User.name)
            {
                gpuGUIData.GPSUser.User.name = status.User.name;
                this.UpdateStatusToolbar();
            }
        }

        /// <summary>
        /// The change is marshalled to the UI thread through UIHandler before the selection setter
        /// touches controls.
        /// </summary>
        private void control_OnSelectedUserChanged(TurboVUi.User user, SharedClientProperties assignedChannel)
        {
            UIHandler.Instance.Invoke(() =>
            {
                SelectedUser = user;
            });
        }

        /// <summary>
        /// A frequency status change only needs the user's icon rebuilt from its current state.
        /// </summary>
        private void gpsManager_OnGPSFrequencyStatusChanged(GPSHandler.GPSUser user)
        {
            GPSUserGUIData guiData = GetGUIDataFor(user);
            if (guiData != null)
            {
                guiData.UserMarker.UpdateImage();
            }
        }

        /// <summary>
        /// Centers the map to the user 
        /// </summary>
        /// <param name="user"></param>
        /// <returns>returns true if the user was found,
        /// otherwise false if the user could not be accessed or does not have data.</returns>
        public bool CenterUser(TurboVUi.User user)
        {
            // Only the center moves; the zoom stays as it is.
            var location = GetLatLngFromUser(user);
           
            if(location != null)
            {
                map.Position = location.Value;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Asks the engine rather than this map's user map, so it also works for users without GUI
        /// data. Returns null when the engine does not know the user or the user has no point yet.
        /// </summary>
        private PointLatLng? GetLatLngFromUser(TurboVUi.User user)
        {
            var gpsUser = DispatchController.GPSController.GetGPSUserFor(user);
            if (gpsUser != null)
            {
                GPSHandler.TimestampGPSPoint route = gpsUser.MostRecentPoint;
                if (route != null)
                {
                    return route.Point;
                }
            }

            return null;
        }

        //converts a rectangle on the GPS map surface (in screen coordinates) to a latitude/longitude rectangle relative to this surface.
        public RectLatLng LocalRectToLatLngRect(Rectangle localRect)
        {
            // CreateRectFromPoints takes the extremes of the four corners and pads the result.
            PointLatLng topLeft = map.FromLocalToLatLng(localRect.Left, localRect.Top);
            PointLatLng topRight = map.FromLocalToLatLng(localRect.Right, localRect.Top);
            PointLatLng bottomLeft = map.FromLocalToLatLng(localRect.Left, localRect.Bottom);
            PointLatLng bottomRight = map.FromLocalToLatLng(localRect.Right, localRect.Bottom);

            return CreateRectFromPoints(topLeft, topRight, bottomLeft, bottomRight);
        }

        public  void CenterRectangle(RectLatLng rect)
        {
            map.SetZoomToFitRect(rect);
        }

        /// <summary>
        /// Takes the lat/lng extremes of the points and inflates the box by 0.01 degrees. Points
        /// (40,-100) and (39,-98) give left -100, top 40, right -98, bottom 39 before padding. With
        /// no points the sentinels stay untouched, and a zero-size rectangle at (0,0) is returned.
        /// </summary>
        public RectLatLng CreateRectFromPoints(params PointLatLng[] points)
        {
            double lat1 = double.MaxValue;
            double lat2 = double.MinValue;
            double lng1 = double.MaxValue;
            double lng2 = double.MinValue;

            foreach(PointLatLng point in points)
            {
                lat1 = Math.Min(lat1, point.Lat);
                lat2 = Math.Max(lat2, point.Lat);

                lng1 = Math.Min(lng1, point.Lng);
                lng2 = Math.Max(lng2, point.Lng);
            }

            if(lat1 != double.MaxValue && lat2 != double.MinValue
                && lng1 != double.MaxValue && lng2 != double.MaxValue)
            {
                RectLatLng rect = RectLatLng.FromLTRB(lng1, lat2, lng2, lat1);
                rect.Inflate(0.01, 0.01);
                return rect;
            }
            else 
                return new RectLatLng(0, 0, 0, 0);
        }

        /// <summary>
        /// Users without a known position are filtered out through HasValue before the box is
        /// built.
        /// </summary>
        private RectLatLng GetRectFromUsers(IEnumerable<TurboVUi.User> users)
        {
            var pointSelection = from s in users
                                 let p = GetLatLngFromUser(s)
                                 where p.HasValue
                                 select p.Value;
            PointLatLng[] points = pointSelection.ToArray();
            return CreateRectFromPoints(points);
            
        }

        /// <summary>
        /// Clears geofences and image overlays, then rebuilds them from the engine. Route geofences
        /// become GeoFenceRoute and all others GeoFenceRenderable, both at ZOrder -100. Each
        /// overlay image is loaded from disk and stretched between its corner coordinates at ZOrder
        /// -99. With no engine, both groups stay empty.
        /// </summary>
        public void LoadOverlays()
        {
            lock (geofenceGroup)
            {
                geofenceGroup.Clear();
            }
            lock (imageOverlayGroup)
            {
                imageOverlayGroup.Clear();
            }


            if (DispatchController != null && DispatchController.GPSController != null)
            {
                List<GeoFenceData> dataList = DispatchController.GPSController.GetGeoFenceData();

                foreach (GeoFenceData data in dataList)
                {
                    if (data is GeoFenceRouteData)
                    {
                        GeoFenceRoute route = new GeoFenceRoute(map, (GeoFenceRouteData)data);
                        route.ZOrder = -100;

                        lock (geofenceGroup)
                        {
                            geofenceGroup.Add(route);
                        }
                    }
                    else
                    {
                        GeoFenceRenderable gfr = new GeoFenceRenderable(map, data);
                        gfr.ZOrder = -100;

                        lock (geofenceGroup)
                        {
                            geofenceGroup.Add(gfr);
                        }
                    }
                }

                List<ImageOverlayData> overlayData = DispatchController.GPSController.GetImageOverlayData();

                foreach (ImageOverlayData data in overlayData)
                {
                    Image image = null;

                    try
                    {
                        //this is a workaround.  png files seem to loose their transaparency if associated with
                        //a messagebox.  making a new image and drawing into it seems to be a trick to get around it.
                        //without doing this you can run the application and select and m2r map in the options - buggy fix
                        image = Image.FromFile(data.ImagePath);
                        // Copying into a new Bitmap also frees the file, because the image loaded
                        // from it is disposed right after.
                        Bitmap newImage = new Bitmap(image.Width, image.Height);
                        using (Graphics g = Graphics.FromImage(newImage))
                        {
                            g.DrawImage(image, 0, 0);
                        }
                        image.Dispose();
                        image = newImage;
                    }
                    catch (Exception)
                    {
                        // Any load failure, such as a missing file or an unreadable format, shows
                        // the shared missing-image placeholder, and the remaining overlays still
                        // load.
                        image = ImageGUI.MISSING_IMAGE;
                    }

                    ImageWrapper wrapper = new ImageWrapper(image);
                    wrapper.Opacity = (float)data.Opacity;

                    ImageGUI gui = new ImageGUI(map, wrapper,
                        data.TopLeft.x, data.topLeft.y, data.bottomRight.x, data.bottomRight.y, data.name);

                    gui.ZOrder = -99;

                    lock (imageOverlayGroup)
                    {
                        imageOverlayGroup.Add(gui);
                    }
                }
                TrackInvalid("LoadOverlays");
            }
        }

        /// <summary>
        /// Removes this map's handlers from a GPS engine and its status manager.
        /// </summary>
        private void DetachGPSController(GPSHandler.IGPSControl gps)
        {
            // Removing a handler that was never added does nothing for C# events, so this can
            // safely run on an engine that was never attached.
            gps.OnPlacemarkerRemoved -= GPSController_OnPlacemarkerRemoved;
            gps.OnPlacemarkerAdded -= GPSController_OnPlacemarkerAdded;
            gps.OnRouteUpdate -= gpsManager_OnRouteUpdate;
            gps.OnGPSUserAddDelete -= gpsManager_OnGPSUserUpdate;
            gps.OnHistoryEventUpdate -= gpsManager_OnHistoryEventUpdate;
            gps.OnGPSFrequencyStatusChanged -= gpsManager_OnGPSFrequencyStatusChanged;
            gps.SubscriberGPSStatusManager.OnStatusChanged -= this.SubscriberGPSStatusManager_OnStatusChanged;
            gps.SubscriberGPSStatusManager.OnStatusCleared -= this.SubscriberGPSStatusManager_OnStatusCleared;
        }

        /// <summary>
        /// Detaches from the current engine first, then drops all user GUI data and resets every
        /// render group. It attaches the engine's events, reloads overlays, draws each stored
        /// placemarker and copies the engine's tile access mode to the map. It runs on every
        /// DispatchController assignment, including the NullDispatchControl set in the constructor.
        /// </summary>
        private void LoadGPSSettings()
        {
            if (DispatchController.GPSController != null)
            {
                // Without this, assigning the same controller again would subscribe each handler a
                // second time.
                DetachGPSController(DispatchController.GPSController);
            }

            lock (gpsUserMap)
            {
                gpsUserMap.Clear();
            }

            hiddenClearRenderables();
            if (DispatchController.GPSController != null)
            {
                DispatchController.GPSController.OnPlacemarkerAdded += GPSController_OnPlacemarkerAdded;
                DispatchController.GPSController.OnPlacemarkerRemoved += GPSController_OnPlacemarkerRemoved;
                DispatchController.GPSController.OnRouteUpdate += gpsManager_OnRouteUpdate;
                DispatchController.GPSController.OnGPSUserAddDelete += gpsManager_OnGPSUserUpdate;
                DispatchController.GPSController.OnHistoryEventUpdate += gpsManager_OnHistoryEventUpdate;
                DispatchController.GPSController.OnGPSFrequencyStatusChanged += gpsManager_OnGPSFrequencyStatusChanged;
                DispatchController.GPSController.SubscriberGPSStatusManager.OnStatusChanged += this.SubscriberGPSStatusManager_OnStatusChanged;
                DispatchController.GPSController.SubscriberGPSStatusManager.OnStatusCleared += this.SubscriberGPSStatusManager_OnStatusCleared;
                
            }

            LoadOverlays();

            GPSHandler.IGPSControl gpsController = DispatchController.GPSController;

            if (gpsController != null)
            {
                foreach (var placeMarker in gpsController.GetPlacemarkers())
                {
                    this.CreatePlacemarkerUI(placeMarker);
                }

                // Assigns the manager's mode directly rather than through Mode, so EmptyTileText
                // is not updated here.
                this.map.Manager.Mode = gpsController.AccessMode;
            }
        }

        private void GPSVisibilityManager_OnGPSVisibilityChanged(object sender, GPSHandler.GPSVisibleChangedEvent e)
        {
            UpdateMarkerVisibility(e.User);
        }

        /// <summary>
        /// Removals inside the engine are mirrored on the map by matching the placemarker data.
        /// </summary>
        private void GPSController_OnPlacemarkerRemoved(GPSHandler.PlacemarkerFence marker)
        {
            RemoveDynamicPlacemarkerGUI(marker.PlacemarkerData);
        }

        /// <summary>
        /// Additions inside the engine are drawn as new labeled markers.
        /// </summary>
        private void GPSController_OnPlacemarkerAdded(GPSHandler.PlacemarkerFence marker)
        {
            CreatePlacemarkerUI(marker);
        }

        /// <summary>
        /// ADD does nothing here; history markers for new points are created from route updates in
        /// AddMarkerFor.
        /// </summary>
        private void gpsManager_OnHistoryEventUpdate(GPSHandler.UpdateType type, GPSHandler.GPSUser user, GPSHandler.GPSPositionedHistoryEvent evt)
        {
            switch (type)
            {
                case GPSHandler.UpdateType.ADD:
                    break;
                case GPSHandler.UpdateType.REMOVE:
                    RemoveMarkerFor(user, evt);
                    break;
            }
        }

        private void RemoveMarkerFor(GPSHandler.GPSUser user, GPSHandler.GPSPositionedHistoryEvent evt)
        {
        }

        /// <summary>
        /// If the new route's start event is a GPS event and the user has GUI data, adds a history
        /// marker there. The previous most-recent marker is given this route and the new marker
        /// starts without one, so each marker ends up pointing at the route that followed it.
        /// </summary>
        private void AddMarkerFor(GPSHandler.GPSUser gpsUser, GPSHandler.GPSRoute route)
        {
            // Direct cast: every route start state must be a HistoryEventV2. Only
            // GPSHistoryEventV2 states get a marker.
            HistoryEventV2 state = (HistoryEventV2)route.StartPoint.State; 
            if (state is GPSHistoryEventV2)
            {
                GPSHistoryEventV2 evt = (GPSHistoryEventV2)state;
                GPSUserGUIData guiData = GetGUIDataFor(gpsUser);
                if (guiData != null)
                {
                    HistoryEventMarker marker = null;

                    if (guiData.MostRecentMarker != null)
                    {
                        guiData.MostRecentMarker.Route = route;
                    }

                    marker = CreateHistoryEventMarker(evt, route.RouteBeganDateTime.Value, new PointLatLng(evt.lat, evt.lon), null);
                    guiData.MostRecentMarker = marker;

                    guiData.PathMarkers.Add(marker);

                    Rectangle routeBounds = marker.InvadateBounds;
                    // Grows each side by 2 pixels, so a 10x10 box at (50,50) becomes 14x14 at
                    // (48,48).
                    routeBounds.Inflate(2, 2);

                    TrackInvalid("AddMarkerFor", routeBounds);
                }
            }
        }

        /// <summary>
        /// Applies each user of a batch add or remove in turn.
        /// </summary>
        private void gpsManager_OnGPSUserUpdate(GPSHandler.UpdateType type, GPSHandler.GPSUser[] users)
        {
            foreach (GPSHandler.GPSUser user in users)
            {
                switch (type)
                {
                    case GPSHandler.UpdateType.ADD:
                        CreateGUIForUser(user);
                        break;
                    case GPSHandler.UpdateType.REMOVE:
                        RemoveGUIForUser(user);
                        break;
                }
            }
        }

        /// <summary>
        /// Creates GUI data only for a new user. The check and insert happen under one lock, so
        /// only one caller does the rest. That caller settles visibility on the UI thread and adds
        /// the path markers, marker and route to their groups. It then adds a history marker at the
        /// start of each stored route segment, places the marker at the last point, applies the
        /// selected look if needed and re-evaluates visibility.
        /// </summary>
        private void CreateGUIForUser(GPSHandler.GPSUser user)
        {
            GPSUserGUIData guiData = null;
            lock (gpsUserMap)
            {
                if (!gpsUserMap.ContainsKey(user))
                {
                    guiData = new GPSUserGUIData(user, map, DispatchController.DispatchSubscriberList, DispatchController.GPSController.SubscriberGPSStatusManager);
                    gpsUserMap.Add(user, guiData);
                }
            }

            if (guiData != null)
            {
                // Visibility changes raise events that touch controls, so they are marshalled to
                // the UI thread. A user the manager already knows keeps its visibility.
                UIHandler.Instance.Invoke(() =>
                {
                    if (visibilityManager.GetVisibility().Any(v => v.User.IsEqualTo(user.User))) UpdateMarkerVisibility(user.User);
                    else visibilityManager.SetVisibilityFor(user.User, true);
                });

                lock (routeHistoryMarkers)
                {
                    routeHistoryMarkers.Add(guiData.PathMarkers);
                }

                lock (users)
                {
                    users.Add(guiData.UserMarker);
                }

                lock (routes)
                {
                    routes.Add(guiData.RouteGUI);
                }

                DispatchCore.UserManager.DispatchSubscriberStatus status = DispatchController.DispatchSubscriberList.GetUserStatus(user.User);

                List<GPSHandler.GPSRoute> origRoutes = user.RouteHistory.RouteSegments;

                foreach (GPSHandler.GPSRoute route in origRoutes)
                {
                    GPSHandler.TimestampGPSPoint pointTimeStamped = route.StartPoint;

                    HistoryEventMarker marker =
                        CreateHistoryEventMarker((HistoryEventV2)pointTimeStamped.State,
                        pointTimeStamped.TimeStamp, pointTimeStamped.Point, route);
                    guiData.PathMarkers.Add(marker);
                    InvalidateMarker(marker);
                }

                // When the history has any points, the user marker starts at the last recorded
                // one.
                if (user.RouteHistory.FirstPoint != null)
                {
                    guiData.UserMarker.Position = user.RouteHistory.LastPoint.Point;
                    InvalidateMarker(guiData.UserMarker);
                }

                bool showsel = true;
                if(this.DispatchController.GPSController != null)
                {
                    showsel = this.DispatchController.GPSController.DisplaySelectedUser;
                }

                if (SelectedUser != null && SelectedUser.IsEqualTo(user.User) && showsel)
                {
                    guiData.UserMarker.IsVisible = true;
                    guiData.Select(this.DispatchController.GPSController.ShowEvents, this.ShowRoutes);
                }

                UpdateMarkerVisibility(user.User);
            }
        }

        /// <summary>
        /// Repaints only the area the route occupies.
        /// </summary>
        private void InvalidateRoute(UserRouteGUI route)
        {
            Rectangle bounds = route.InvadateBounds;
            TrackInvalid("InvalidateRoute", bounds);
        }

        /// <summary>
        /// Repaints only the area the marker occupies.
        /// </summary>
        private void InvalidateMarker(AbstractMarkerGUI gui)
        {
            TrackInvalid("InvalidateMarker", gui.InvadateBounds);
        }

        /// <summary>
        /// Takes the user's path markers, marker and route out of their groups, then drops the map
        /// entry. Unknown users are ignored.
        /// </summary>
        private void RemoveGUIForUser(GPSHandler.GPSUser user)
        {
            GPSUserGUIData guiData = null;

            lock (gpsUserMap)
            {
                if (gpsUserMap.ContainsKey(user))
                {
                    guiData = gpsUserMap[user];
                }
            }

            if (guiData != null)
            {
                lock (routeHistoryMarkers)
                {
                    routeHistoryMarkers.Remove(guiData.PathMarkers);
                }

                lock (users)
                {
                    users.Remove(guiData.UserMarker);
                }

                lock (routes)
                {
                    routes.Remove(guiData.RouteGUI);
                }

                lock (gpsUserMap)
                {
                    gpsUserMap.Remove(user);
                }
            }
        }

        private bool UserExists(GPSHandler.GPSUser user)
        {
            lock (gpsUserMap)
            {
                return gpsUserMap.ContainsKey(user);
            }
        }

        /// <summary>
        /// Unions a 1x1 pixel box at each point's screen position, holding a lock on the route, and
        /// then pads by 10 pixels per side. Points at (100,50) and (130,70) union to (100,50,31,21)
        /// and return (90,40,51,41). A route with no points leaves result null, and .Value then
        /// throws InvalidOperationException.
        /// </summary>
        private Rectangle BoundsForRoute(GPSHandler.GPSRoute route)
        {
            Rectangle? result = null;

            lock (route)
            {
                foreach (GPSHandler.TimestampGPSPoint point in route.Points)
                {
                    var pt = this.Map.FromLatLngToLocal(point.Point);
                    int x = (int)pt.X;
                    int y = (int)pt.Y;

                    if (result != null)
                    {
                        result = Rectangle.Union(result.Value, new Rectangle(x, y, 1, 1));
                    }
                    else
                    {
                        result = new Rectangle(x, y, 1, 1);
                    }
                }
            }

            Rectangle ret = result.Value;
            ret.X -= 10;
            ret.Y -= 10;
            ret.Width += 20;
            ret.Height += 20;

            return ret;

        }

        /// <summary>
        /// REMOVE repaints the old route's area and drops the history markers tied to it. Other
        /// types remember the marker's current bounds, and an ADD with a route also adds a history
        /// marker and moves the marker to the route's end. For the selected user, an ADD also
        /// refreshes the strip and, with Follow on, recenters. The route areas and the marker's old
        /// and new bounds are then repainted, and visibility is re-evaluated.
        /// </summary>
        private void gpsManager_OnRouteUpdate(GPSHandler.UpdateType type, GPSHandler.GPSUser user, GPSHandler.GPSRoute oldRoute, GPSHandler.GPSRoute newRoute)
        {
            GPSUserGUIData guiData = GetGUIDataFor(user);
            if (guiData != null)
            {
                if (type == GPSHandler.UpdateType.REMOVE)
                {
                    Rectangle origBounds = BoundsForRoute(oldRoute);
                    TrackInvalid("gpsManager_OnRouteUpdate", origBounds);

                    List<HistoryEventMarker> removedTheseMarkers = guiData.RemoveHistoryMarkersFor(oldRoute);
                    foreach (HistoryEventMarker marker in removedTheseMarkers)
                    {
                        InvalidateMarker(marker);
                    }
                }
                else
                {
                    // Captured before the marker moves, so the area it leaves is repainted too.
                    Rectangle origBounds = guiData.UserMarker.InvadateBounds;

                    if (newRoute != null)
                    {
                        if (type == GPSHandler.UpdateType.ADD)
                        {
                            AddMarkerFor(user, newRoute);

                            guiData.UserMarker.Position = newRoute.EndPoint.Point;

                            var selected = this.SelectedUser;
                            if (selected != null && user.User.IsEqualTo(selected))
                            {
                                UpdateStatusToolbar();

                                if (Follow)
                                {
                                    CenterVisibleSubscribers();
                                }
                            }
                        }
                    }

                    Rectangle newroutebounds = BoundsForRoute(oldRoute);

                    TrackInvalid("gpsManager_OnRouteUpdate", origBounds);
                    TrackInvalid("gpsManager_OnRouteUpdate", newroutebounds);
                    TrackInvalid("gpsManager_OnRouteUpdate", guiData.UserMarker.InvadateBounds);

                    //when a route is null, then the user is hidden.  meaning all labels are null.

                    if (newRoute != null)
                    {
                        TrackInvalid("gpsManager_OnRouteUpdate", origBounds);
                        Rectangle trackOrigRoute = BoundsForRoute(newRoute);
                        TrackInvalid("gpsManager_OnRouteUpdate", trackOrigRoute);
                    }

                    DispatchCore.UserManager.DispatchSubscriberStatus status = DispatchController.DispatchSubscriberList.GetUserStatus(user.User);
                    UpdateMarkerVisibility(user.User);
                }
            }
        }

        /// <summary>
        /// Returns a copy of the keys, so callers can work with them without holding the lock.
        /// </summary>
        private IEnumerable<GPSHandler.GPSUser> GetAllKnownUIUsers()
        {
            var list = new List<GPSHandler.GPSUser>();
            lock (gpsUserMap)
            {
                list.AddRange(gpsUserMap.Keys);
            }
            return list;
        }

        /// <summary>
        /// Finds the GPS user whose User Equals the given one by scanning a key snapshot. A null or
        /// unknown user gives null.
        /// </summary>
        private GPSUserGUIData GetGUIDataFor(TurboVUi.User user)
        {
            if (user != null)
            {
                var u = GetAllKnownUIUsers().Where(s => s.User.Equals(user)).FirstOrDefault();
                if (u != null)
                    return GetGUIDataFor(u);
            }
            return null;
        }

        private GPSUserGUIData GetGUIDataFor(GPSHandler.GPSUser user)
        {
            if (user != null)
            {
                lock (gpsUserMap)
                {
                    if (gpsUserMap.ContainsKey(user))
                    {
                        return gpsUserMap[user];
                    }
                }
            }

            return null;
        }



        /// <summary>
        /// Hit-tests user markers at the mouse point. On a left click, the first hit after
        /// HitTest's reversal becomes the selection here and in the dispatch controller, but only
        /// if it is visible. A left click on empty map makes the selected user's route transparent
        /// until MouseUp restores it.
        /// </summary>
        private void map_MouseDown(object sender, MouseEventArgs e)
        {

            // Converts the pixel to lat/lng and back before hit testing.
            Point mousePoint = localizeMousePoint(e.X, e.Y);

            List<UserMarker> userMarkers = HitTestUsers(mousePoint.X, mousePoint.Y);

            if (e.Button == MouseButtons.Left)
            {
                if (userMarkers.Count > 0)
                {
                    if (userMarkers[0].IsVisible)
                    {
                        SelectedUser = userMarkers[0].GPSUser.User;
                        if (DispatchController != null)
                        {
                            DispatchController.SelectedUser = this.SelectedUser;
                        }
                    }
                }
                else
                {
                    User selectedUser = this.SelectedUser;
                    if (selectedUser != null)
                    {
                        GPSUserGUIData guiData = GetGUIDataFor(selectedUser);
                        if (guiData != null)
                        {
                            guiData.SelectedWithTransparentRoute();
                            this.InvalidateRoute(guiData.RouteGUI);
                        }
                    }
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private User HoveredUser
        {
            get
            {
                return hoveredUser;
            }
            set
            {
                if (value != null)
                {
                    if (!value.IsEqualTo(hoveredUser) && !value.IsEqualTo(SelectedUser))
                    {
                        GPSUserGUIData guiData = GetGUIDataFor(value);
                        GPSUserGUIData guiDataOriginal = GetGUIDataFor(HoveredUser);
                        if (guiData != null && guiData.UserMarker.IsVisible)
                        {
                            if (guiDataOriginal != null && !guiDataOriginal.GPSUser.User.IsEqualTo(SelectedUser))
                            {
                                guiDataOriginal.Unhover();
                            }

                            if (guiData.UserMarker.IsVisible)
                            {
                                guiData.Hover(ShowEvents, ShowRoutes);
                            }

                            Rectangle origRouteBounds = guiData.RouteGUI.InvadateBounds;
                            Rectangle histBounds = guiData.PathMarkers.InvadateBounds;
                            if (!origRouteBounds.IsEmpty || !histBounds.IsEmpty)
                            {
                                Rectangle routeBounds = Rectangle.Empty;
                                if (!origRouteBounds.IsEmpty && !histBounds.IsEmpty)
                                {
                                    routeBounds = Rectangle.Union(guiData.RouteGUI.InvadateBounds, guiData.PathMarkers.InvadateBounds);
                                }
                                else if (!origRouteBounds.IsEmpty)
                                {
                                    routeBounds = origRouteBounds;
                                }
                                else if (!histBounds.IsEmpty)
                                {
                                    routeBounds = histBounds;
                                }
                            }
                        }
                    }

                    TrackInvalid("HoveredUser");
                }
                else
                {
                    if (hoveredUser != null)
                    {
                        GPSUserGUIData guiData = GetGUIDataFor(HoveredUser);
                        if (guiData != null && !guiData.GPSUser.User.IsEqualTo(SelectedUser))
                        {
                            guiData.Unhover();
                            TrackInvalid("HoveredUser");
                        }
                    }
                }

                hoveredUser = value;
            }
        }

        /// <summary>
        /// Subscribers the list does not know count as unavailable.
        /// </summary>
        private bool IsUserAvailable(TurboVUi.User user)
        {
            DispatchCore.UserManager.DispatchSubscriberStatus status = DispatchController.DispatchSubscriberList.GetUserStatus(user);
            if (status != null)
                return status.IsAvailable;
            return false;
        }




        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TurboVUi.User SelectedUser
        {
            get
            {
                return selectedUser;
            }
            set
            {
                GPSUserGUIData originalData = GetGUIDataFor(selectedUser);

                if (originalData != null)
                {
                    originalData.Unselect();

                    if (originalData.GPSUser.User.IsEqualTo(HoveredUser))
                    {
                        originalData.Hover(ShowEvents, ShowRoutes);
                    }
                }

                User origUser = selectedUser;
                if (origUser != null)
                {
                    // Assigned before UpdateMarkerVisibility because that method compares against
                    // SelectedUser. The old user is then no longer treated as selected and may
                    // drop out of view.
                    selectedUser = value;
                    UpdateMarkerVisibility(origUser);
                }

                if (value != null)
                {
                    GPSUserGUIData data = GetGUIDataFor(value);
                    if (data != null)
                    {
                        data.Select(this.ShowEvents, this.ShowRoutes);
                    }

                    selectedUser = value;
                    UpdateMarkerVisibility(SelectedUser);
                    TrackInvalid("SelectedUser");
                }
                selectedUser = value;

                UpdateStatusToolbar();
            }
        }

        /// <summary>
        /// Does nothing while the strip is hidden. Off the UI thread it re-runs itself through
        /// Invoke and swallows any exception from that call. On the UI thread it shows the
        /// selected, visible user's name, address, age, coordinates and speed or stop time. Without
        /// such a user it blanks the fields and shows a licensing or visibility hint.
        /// </summary>
        private void UpdateStatusToolbar()
        {
            if (this.ShowStatusToolbar)
            {
                if (this.InvokeRequired)
                {
                    try
                    {

                        this.Invoke(new MethodInvoker(() =>
                        {
                            this.UpdateStatusToolbar();
                        }
                        ));
                    }
                    catch
                    { }
                }
                else
                {
                    GPSUserGUIData data = GetGUIDataFor(SelectedUser);
                    if (data != null && visibilityManager.IsVisible(data.GPSUser.User))
                    {
                        GPSHandler.TimestampGPSPoint point = data.GPSUser.MostRecentPoint;
                        // Copy and street view read the most recent point, so a user without one
                        // leaves them off.
                        this.gpsSubscriberStatus.CopyButton.Enabled = point != null;
                        this.gpsSubscriberStatus.StreetViewButton.Enabled = point != null;

                        if (point != null)
                        {
                            TurboVUi.GPSHistoryEventV2 evt = (GPSHistoryEventV2)point.State;

                            // A point with no state leaves the text fields as they were; only the
                            // button states change.
                            if (evt != null)
                            {
                                gpsSubscriberStatus.NameText = data.GPSUser.User.ToString();

                                GPSHandler.SubscriberGPSStatusEventArgs status = DispatchController.GPSController.SubscriberGPSStatusManager.GetStatus(data.GPSUser.User);
                                if (status != null)
                                {
                                    gpsSubscriberStatus.AddressText = GPSHandler.AddressFormatter.Format(status.Address);
                                }
                                else
                                {
                                    gpsSubscriberStatus.AddressText = "";
                                }

                                if (ShowLastUpdated)
                                {
                                    DateTime currentTime = DateTime.UtcNow;
                                    // A point 90 seconds old shows its long-form age. One stamped
                                    // 10 seconds ahead, or exactly now, shows "Just now", and 45
                                    // seconds ahead is reported as a wrong gateway clock.
                                    TimeSpan timeSince = currentTime.Subtract(point.TimeStamp.ToUniversalTime());

                                    if (timeSince > TimeSpan.Zero)
                                    {
                                        gpsSubscriberStatus.UpdatedTimeText = "Last Updated:  " + TimeSpanFormat.ToLongString(timeSince);
                                    }
                                    else if (Math.Abs(timeSince.TotalSeconds) < GPSMapControl.TimeThresholdServer.TotalSeconds)
                                    {
                                        gpsSubscriberStatus.UpdatedTimeText = "Last Updated:  Just now";
                                    }
                                    else
                                    {
                                        gpsSubscriberStatus.UpdatedTimeText = "Gateway time is not correct";
                                    }
                                }
                                else
                                {
                                    gpsSubscriberStatus.UpdatedTimeText = "";
                                }

                                gpsSubscriberStatus.LatLngText = "(" +
                                    GPSFormatter.FormatGPSCoords(
                                        point.Point.Lat, point.Point.Lng)
                                        + ")";

                                GPSHandler.SubscriberGPSStatusEventArgs gpsstatus = DispatchController.GPSController.SubscriberGPSStatusManager.GetStatus(data.GPSUser.User);
                                if (gpsstatus != null)
                                {
                                    // A stopped user whose StoppedFor is not positive keeps the
                                    // StatusText of the previous refresh.
                                    if (gpsstatus.IsStopped)
                                    {
                                        var stopSpan = gpsstatus.StoppedFor;
                                        if (stopSpan > TimeSpan.Zero)
                                        {
                                            string stoppedTime = Shared.TimeSpanFormat.ToShortString(stopSpan);
                                            gpsSubscriberStatus.StatusText = "Stopped for " + stoppedTime;
                                        }
                                    }
                                    else
                                    {
                                        UpdateSpeedStatus(evt.speed);
                                    }
                                }
                                else
                                {
                                    UpdateSpeedStatus(evt.speed);
                                }
                            }
                        }
                    }
                    else
                    {
                        gpsSubscriberStatus.NameText = "";
                        gpsSubscriberStatus.UpdatedTimeText = "";
                        gpsSubscriberStatus.LatLngText = "";
                        gpsSubscriberStatus.StatusText = "";
                        this.gpsSubscriberStatus.CopyButton.Enabled = false;
                        this.gpsSubscriberStatus.StreetViewButton.Enabled = false;

                        // The inner controller supplies the license manager. Without either of
                        // them, the hint reads as if no subscriber were licensed.
                        var controller = DispatchController.DispatchController;
                        var licenseManager = controller != null ? controller.GPSLicenseManager : null;

                        if (licenseManager == null ||
                            !licenseManager.AnySubscribersLicensed)
                        {
                            gpsSubscriberStatus.AddressText = "No Subscribers Licensed";
                        }
                        else if (!GetLicensedVisibleUsers().Any()) // there are ZERO visible users.
                        {
                            gpsSubscriberStatus.AddressText = "No Visible Subscribers";
                        }
                        else
                        {
                            gpsSubscriberStatus.AddressText = "";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Filters the visible users through the license manager; without a controller or license
        /// manager the result is empty. The query is deferred and runs when enumerated.
        /// </summary>
        private IEnumerable<TurboVUi.User> GetLicensedVisibleUsers()
        {
            var controller = DispatchController.DispatchController;
            var licenseManager = controller != null ?
                controller.GPSLicenseManager :
                null;

            if (licenseManager != null)
            {
                var visibleUsers = SubscriberGPSVisibilityManager.GetVisibleUsers();
                var visibleLicensed = from s in visibleUsers
                                      where licenseManager.IsUserLicensed(s)
                                      select s;

                return visibleLicensed;
            }

            return new User[0];
        }

        /// <summary>
        /// Converts the speed from kilometers to the display unit and truncates toward zero, so
        /// 99.9 shows as 99 followed by the per-hour abbreviation.
        /// </summary>
        private void UpdateSpeedStatus(double speed)
        {
            int displayed = (int)DispatchController.GPSController.DistanceConversion.Convert(speed, DistanceUnit.Kilometer);
            gpsSubscriberStatus.StatusText = "" + displayed + " " + DispatchController.GPSController.DistanceConversion.PerHourAbbreviation;
        }

        /// <summary>
        /// Keeps only labeled markers, in HitTest's order.
        /// </summary>
        public List<LabeledMarkerGUI> HitTestPlacemarkers(int x, int y)
        {
            List<LabeledMarkerGUI> markers = new List<LabeledMarkerGUI>();
            List<IRenderable> renderables = HitTest(x, y);

            foreach (IRenderable render in renderables)
            {
                if (render is LabeledMarkerGUI)
                {
                    markers.Add((LabeledMarkerGUI)render);
                }
            }

            return markers;
        }

        /// <summary>
        /// Keeps only user markers, in HitTest's order; callers treat index 0 as the preferred hit.
        /// </summary>
        public List<UserMarker> HitTestUsers(int x, int y)
        {
            List<UserMarker> markers = new List<UserMarker>();
            List<IRenderable> renderables = HitTest(x, y);

            foreach (IRenderable render in renderables)
            {
                if (render is UserMarker)
                {
                    markers.Add((UserMarker)render);
                }
            }

            return markers;
        }

        /// <summary>
        /// Reverses the root group's hit list before returning it.
        /// </summary>
        public List<IRenderable> HitTest(int localx, int localy)
        {
            List<IRenderable> list = renderables.HitTest(localx, localy);
            list.Reverse();
            return list;
        }

        private Point localizeMousePoint(int x, int y)
        {
            PointLatLng pos = map.FromLocalToLatLng(x, y);
            GMap.NET.GPoint local = map.FromLatLngToLocal(pos);
            x = (int)local.X;
            y = (int)local.Y;
            return new Point(x, y);
        }

        public int ZoomMin
        {
            get
            {
                return map.MinZoom;
            }
            set
            {
                map.MinZoom = value;
            }
        }

        public int ZoomMax
        {
            get
            {
                return map.MaxZoom;
            }
            set
            {
                map.MaxZoom = value;
            }
        }

        public double Zoom
        {
            get
            {
                return map.Zoom;
            }
            // Clamped to the map's limits: with 1..20, setting 25 gives 20 and 0 gives 1.
            set
            {
                map.Zoom = Clamp(map.MinZoom, map.MaxZoom, value);
            }
        }

        /// <summary>
        /// Caps at max first, then floors at min, so min wins if the two cross.
        /// </summary>
        private double Clamp(double min, double max, double value)
        {
            return Math.Max(Math.Min(value, max), min);
        }

        [Browsable(false)]
        public GMapProvider MapProvider
        {
            get
            {
                return map.MapProvider;
            }
            set
            {
                map.MapProvider = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public GMap.NET.WindowsForms.GMapControl Map
        {
            get
            {
                return map;
            }
        }

        public void AddRenderableRange(params IRenderable[] renderable)
        {
            if (renderables == null)
                throw new ArgumentNullException("Renderable cannot be null.");
            lock (renderables)
            {
                renderables.AddRange(renderable);
            }
        }

        public bool ContainsRenderable(IRenderable renderable)
        {
            lock (renderables)
            {
                return renderables.Contains(renderable);
            }
        }

        /// <summary>
        /// Null is rejected; anything else becomes a child of the root group.
        /// </summary>
        public void AddRenderable(IRenderable render)
        {
            if (render == null)
            {
                throw new ArgumentNullException("Renderable cannot be null.");
            }

            lock (renderables)
            {
                renderables.Add(render);
            }
        }

        /// <summary>
        /// Drops all user GUIs and map entries but keeps the groups attached. Placemarkers,
        /// geofences and overlays stay in place.
        /// </summary>
        public void ClearUsers()
        {
            lock (routeHistoryMarkers)
            {
                routeHistoryMarkers.Clear();
            }

            lock (users)
            {
                users.Clear();
            }

            lock (routes)
            {
                routes.Clear();
            }

            lock (gpsUserMap)
            {
                gpsUserMap.Clear();
            }

            TrackInvalid("ClearUsers");
        }

        /// <summary>
        /// Empties the root and every child group, then re-adds the six child groups to the root.
        /// The tree keeps its structure but loses all content.
        /// </summary>
        private void hiddenClearRenderables()
        {
            lock (renderables)
            {
                renderables.Clear();
            }

            lock (routeHistoryMarkers)
            {
                routeHistoryMarkers.Clear();
            }

            lock (routes)
            {
                routes.Clear();
            }

            lock (users)
            {
                users.Clear();
            }

            lock (geofenceGroup)
            {
                geofenceGroup.Clear();
            }

            lock (imageOverlayGroup)
            {
                imageOverlayGroup.Clear();
            }

            lock (placeMarkers)
            {
                placeMarkers.Clear();
            }

            AddRenderableRange(
                routeHistoryMarkers,
                routes,
                users,
                placeMarkers,
                imageOverlayGroup,
                geofenceGroup
            );

        }

        /// <summary>
        /// Public entry point for the same reset. gpsUserMap is not touched; Clear also drops user
        /// data.
        /// </summary>
        public void ClearRenderables()
        {
            hiddenClearRenderables();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool Follow
        {
            get
            {
                return followUser;
            }
            set
            {
                followUser = value;
                CenterVisibleSubscribers();
            }
        }

        /// <summary>
        /// Marshals itself to the UI thread through UIHandler when needed, then fits the view to
        /// every user the visibility manager reports as visible.
        /// </summary>
        public void CenterVisibleSubscribers()
        {
            if (this.InvokeRequired)
            {

                UIHandler.Instance.Invoke(() =>
                {
                    CenterVisibleSubscribers();
                });
            }
            else
            {
                IEnumerable<TurboVUi.User> users = SubscriberGPSVisibilityManager.GetVisibleUsers();

                CenterUsers(users);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IComparer<IRenderable> RenderableSorter
        {
            get
            {
                return renderables.RenderSorter;
            }
            set
            {
                renderables.RenderSorter = value;
            }
        }

        /// <summary>
        /// Marks the selected user's route dirty so it is rebuilt for this paint, then renders the
        /// whole tree. Exceptions are logged rather than propagated out of the paint handler.
        /// </summary>
        void map_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            GPSUserGUIData data = GetGUIDataFor(SelectedUser);
            if (data != null)
            {
                UserRouteGUI route = data.RouteGUI;
                route.MarkDirty();
            }

            try
            {
                if(this.RenderableSorter != null)
                    renderables.RenderSorter = this.RenderableSorter;
                Graphics g = e.Graphics;
                renderables.Render(g);
            }
            catch (Exception ex)
            {
                FileLogLib.FileLog.Error("While painting GPS Map: " + ex);
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// The map's own clean-up, run by Dispose(bool) when the map is disposed.
        /// </summary>
        private void DisposeMap()
        {
            if (DispatchController != null && DispatchController.GPSController != null)
            {
                DetachGPSController(DispatchController.GPSController);
            }

            lock (gpsUserMap)
            {
                gpsUserMap.Clear();
            }

            if (DispatchController != null)
            {
                // Both selection handlers are removed, since either constructor path may have
                // attached them.
                DispatchController.OnSelectedUserChanged -= this.DispatchController_OnSelectedUserChanged;
                DispatchController.OnSelectedUserChanged -= control_OnSelectedUserChanged;
                DispatchController.DispatchSubscriberList.OnStatusChange -= DispatchSubscriberList_OnStatusChange;
                visibilityManager.OnGPSVisibilityChanged -= GPSVisibilityManager_OnGPSVisibilityChanged;
            }

            this.animationGroup.Dispose();
        }

        /// <summary>
        /// When false, the status strip leaves the age line empty.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowLastUpdated { get; set; }

        /// <summary>
        /// Backed by the strip's Visible, which also reads false while this control is hidden;
        /// UpdateStatusToolbar skips its work in that case.
        /// </summary>
        public bool ShowStatusToolbar
        {
            get
            {
                return gpsSubscriberStatus.Visible;
            }
            set
            {
                this.gpsSubscriberStatus.Visible = value;
            }
        }

        /// <summary>
        /// Shows a user from a list of past events instead of live data. It builds a separate
        /// GPSUser whose route history was created with Int32.MaxValue and has time trimming off,
        /// and creates its GUI. Each GPS event becomes a one-point route with a history marker:
        /// events A, B and C give routes at A when B is seen, at B when C is seen and at C after
        /// the loop. The marker and most recent point are then placed at the last event. Non-GPS
        /// events are skipped, and a list without GPS events leaves only the empty GUI.
        /// </summary>
        public void AddArchivedUser(User user, List< HistoryEventV2> list)
        {
                GPSHandler.RoutePath tempRouter = new GPSHandler.RoutePath(Int32.MaxValue);
                tempRouter.TrimRoutesByTime = false;
                GPSHandler.GPSUser tempuser = new GPSHandler.GPSUser(user, tempRouter);
                CreateGUIForUser(tempuser);

                GPSUserGUIData userGUIData = GetGUIDataFor(user);

                GPSHistoryEventV2 lastEvt = null;
                lock (list)
                {
                    foreach (HistoryEventV2 origEvt in list)
                    {
                        if (origEvt is GPSHistoryEventV2)
                        {
                            GPSHistoryEventV2 gpsEvt = (GPSHistoryEventV2)origEvt;

                            if (lastEvt != null)
                            {
                                GPSHandler.GPSRoute route = new GPSHandler.GPSRoute(
                                    new List<GPSHandler.TimestampGPSPoint>(2) { new GPSHandler.TimestampGPSPoint(lastEvt.lat, lastEvt.lon, lastEvt.timestamp, lastEvt) }
                                    );

                                AddMarkerFor(tempuser, route);
                                tempuser.RouteHistory.Add(route);
                            }
                            lastEvt = gpsEvt;
                        }
                    }
                }

                if (lastEvt == null)
                {
                    return;
                }

                //First or single event
                GPSHandler.GPSRoute singleOrLastRoute = new GPSHandler.GPSRoute(
                                    new List<GPSHandler.TimestampGPSPoint>(2) { new GPSHandler.TimestampGPSPoint(lastEvt.lat, lastEvt.lon, lastEvt.timestamp, lastEvt) }
                                    );
                AddMarkerFor(tempuser, singleOrLastRoute);
                tempuser.RouteHistory.Add(singleOrLastRoute);

                userGUIData.UserMarker.Position = new PointLatLng(lastEvt.lat, lastEvt.lon);

                userGUIData.GPSUser.MostRecentPoint = new GPSHandler.TimestampGPSPoint(lastEvt.lat, lastEvt.lon, lastEvt.timestamp, lastEvt);
        }

        /// <summary>
        /// Drops user data and resets every render group; unlike ClearUsers, it also removes
        /// placemarkers, geofences and overlays.
        /// </summary>
        public void Clear()
        {
            lock (gpsUserMap)
            {
                gpsUserMap.Clear();
            }

            ClearRenderables();
        }

        /// <summary>
        /// Builds five lines from the strip's current texts plus the point's local time, age and
        /// coordinates. The "#.#####" format keeps at most five decimals, drops trailing zeros and
        /// a leading zero, so 38.8568201 prints as 38.85682 and 0.5 as .5.
        /// </summary>
        private string GetClipboardText()
        {
            string copiedText = "";
            GPSUserGUIData data = GetGUIDataFor(SelectedUser);
            GPSHandler.TimestampGPSPoint point = data.GPSUser.MostRecentPoint;
            TurboVUi.GPSHistoryEventV2 evt = (GPSHistoryEventV2)point.State;

            copiedText =
                copiedText + string.Format("Subscriber:  {0}", gpsSubscriberStatus.NameText) + Environment.NewLine;
            copiedText =
                copiedText + string.Format("Status:  {0}", gpsSubscriberStatus.StatusText) + Environment.NewLine;
            copiedText =
                copiedText + string.Format("Address:  {0}", gpsSubscriberStatus.AddressText) + Environment.NewLine;

            TimeSpan span;
            DateTime currentTime = DateTime.UtcNow;
            span = currentTime.Subtract(point.TimeStamp.ToUniversalTime());

            copiedText =
                copiedText + string.Format("Last Updated:  {0}  ({1} ago)",
                    point.TimeStamp.ToLocalTime(), TimeSpanFormat.ToLongString(span)) + Environment.NewLine;
            copiedText =
                copiedText + string.Format("Position:  ({0},{1})", point.Point.Lat.ToString("#.#####"), point.Point.Lng.ToString("#.#####")) + Environment.NewLine;

            return copiedText;
        }
        /// <summary>
        /// The button is enabled only while the selected user has a most recent point (see
        /// UpdateStatusToolbar), which GetClipboardText relies on.
        /// </summary>
        private void CopyButton_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(GetClipboardText());
        }
        /// <summary>
        /// Opens a modal street-view form at the latest event's coordinates. Any failure while
        /// building or showing it brings up a warning box instead.
        /// </summary>
        private void StreetViewButton_Click(object sender, EventArgs e)
        {
            GoogleStreetViewURLBuilder builder = new GoogleStreetViewURLBuilder();
            GPSUserGUIData data = GetGUIDataFor(SelectedUser);

            if (data != null)
            {
                GPSHandler.TimestampGPSPoint point = data.GPSUser.MostRecentPoint;
                TurboVUi.GPSHistoryEventV2 evt = (GPSHistoryEventV2)point.State;

                builder.Lat = evt.lat;
                builder.Lon = evt.lon;
                try
                {
                    using (StreetViewForm streetForm = new StreetViewForm())
                    {
                        streetForm.GoToUrl(builder.URL);
                        streetForm.ShowDialog(this);
                    }
                }
                catch
                {
                    ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show("Unable to open URL to google street view.", "Failure",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Fires every second, as set up in InitializeComponent, so the "Last Updated" age keeps
        /// counting.
        /// </summary>
        private void statusToolbarTimer_Tick(object sender, EventArgs e)
        {
            UpdateStatusToolbar();
        }
    }
}
