using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using GMap.NET.WindowsForms;
using GPSHandler;

namespace GPSDisplay.MapGUI {

    /// <summary>
    /// Controls the nature of the GPSUserGUI class. Allows the programmer to do things like
    /// set the value of markers based on the state of the GPSUser. Also prvoides some important
    /// cleanup methods to cleanup unused memory.
    /// </summary>
    public class GPSUserGUIData : System.IDisposable {

        /// <summary>
        /// Used when the mouse hovers over the send 
        /// user.
        /// </summary>
        private TextStyle hoverTextStyle;

        /// <summary>
        /// Used when the GPS user has it'd markers and route
        /// markers selected.
        /// </summary>
        private TextStyle selectedTextStyle;

        /// <summary>
        /// Used normally for GPS Users displayed on the map.
        /// </summary>
        private TextStyle normalTextStyle;

        /// <summary>
        /// The pen used to draw the route of the user
        /// when the mouse hovers over the user.
        /// </summary>
        private Pen hoverRoutePen;

        /// <summary>
        /// The pen used to draw the route of the user
        /// when the user is selected.
        /// </summary>
        private Pen selectedRoutePen;

        /// <summary>
        /// The pen used to draw the route of the user
        /// when the user is selected, this is the border
        /// to <code>selectedRoutePen</code>
        /// </summary>
        private Pen selectedRouteBorderPen;

        /// <summary>
        /// The opacity of the past event markers and route
        /// while a user is being hovered over, in range 0.0 to 1.0
        /// </summary>
        private float hoverOpacity = 0.4f;

        /// <summary>
        /// The opacity of the past event markers and route
        /// while a user is selected, in range 0.0 to 1.0
        /// </summary>
        private float selectedOpacity = 0.5f;

        /// <summary>
        /// The GPSUser for this GUIData
        /// </summary>
        public GPSUser GPSUser {
            get { 
                return gpsUser;
            } set {
                // The old user is unhooked before the new one is hooked. Reassigning therefore
                // never leaves the handler on a previous user, and setting the same user again
                // keeps a single subscription. Null is accepted on either side.
                if (gpsUser != null) {
                    gpsUser.OnGPSFrequencyChanged -= gpsUser_OnGPSFrequencyChanged;
                }
                gpsUser = value;
                if (gpsUser != null) {
                    gpsUser.OnGPSFrequencyChanged += gpsUser_OnGPSFrequencyChanged;
                }
            }
        }

        /// <summary>
        /// Event Handler for GPS Frequency Changed. Updates the 
        /// image of the GPSUser's marker GUI.
        /// </summary>
        /// <param name="user"></param>
        void gpsUser_OnGPSFrequencyChanged(GPSUser user) {
            // UserMarker can be null here: the constructor sets GPSUser before creating the
            // marker, and Dispose clears it.
            if (UserMarker != null) UserMarker.UpdateImage();
        }

        private GPSUser gpsUser;

        /// <summary>
        /// GUI representation of the path of the user on screen.
        /// </summary>
        public UserRouteGUI RouteGUI { get; set; }

        /// <summary>
        /// GUI representation of the user to be rendered. This is the 
        /// circle that shows the uesr on the map.
        /// </summary>
        public UserMarker UserMarker { get; set; }

        /// <summary>
        /// A group of HistoryEventMarkers that this GPSUserGUI contains.
        /// </summary>
        public RenderableGroup<HistoryEventMarker> PathMarkers { get; set; }

        /// <summary>
        /// The most recent marker added to PathMarkers
        /// </summary>
        public HistoryEventMarker MostRecentMarker { get; set; }

        /// <summary>
        /// Creates an instance of this class using the specified parameters.
        /// </summary>
        /// <param name="gpsUser">The GPSUser to wrap.</param>
        /// <param name="map">The GMapControl that this will be marked on and invalidated while.</param>
        public GPSUserGUIData(GPSUser gpsUser, GMapControl map, DispatchCore.UserManager.DispatchSubscriberList subscriberList, GPSHandler.SubscriberGPSStatusManager gpsStatusManager) {
            GPSUser = gpsUser;
            
            Color textBg = Color.FromArgb(255, Color.White);
            normalTextStyle = new TextStyle(new SolidBrush(textBg), Color.Gray, new Pen(Color.Gray, 2.0f), new Font("Segoe UI", 11, FontStyle.Bold));
            normalTextStyle.DrawSizePercentage = 0.6f;
            hoverTextStyle = new TextStyle(new SolidBrush(textBg), Color.RoyalBlue, new Pen(Color.RoyalBlue, 2.0f), new Font("Segoe UI", 11, FontStyle.Bold));
            hoverTextStyle.DrawSizePercentage = 0.6f;
            selectedTextStyle = new TextStyle(Brushes.White, Color.Black, new Pen(Color.Black, 2.0f), new Font("Segoe UI", 16, FontStyle.Bold));
            selectedTextStyle.DrawSizePercentage = 1f;

            int selectRouteAlpha = 255;
            // Example: 255 × 0.4 = 102 alpha for the hover route.
            int hoverRouteAlpha = (int)(255f*hoverOpacity);
            Color routeColor = Color.LightBlue;
            selectedRoutePen = new Pen(Color.FromArgb(selectRouteAlpha, routeColor));
            selectedRoutePen.EndCap = LineCap.Round;
            selectedRoutePen.StartCap = LineCap.Round;
            selectedRoutePen.LineJoin = LineJoin.Round;
            selectedRoutePen.Width = 6f;

            // Drawn 10 px wide under the 6 px selected pen, leaving a 2 px half-transparent black
            // border on each side.
            selectedRouteBorderPen = new Pen(Color.FromArgb(127, Color.Black));
            selectedRouteBorderPen.EndCap = LineCap.Round;
            selectedRouteBorderPen.StartCap = LineCap.Round;
            selectedRouteBorderPen.LineJoin = LineJoin.Round;
            selectedRouteBorderPen.Width = 10f;
            
            hoverRoutePen = new Pen(Color.FromArgb(hoverRouteAlpha, routeColor));
            hoverRoutePen.EndCap = LineCap.Round;
            hoverRoutePen.StartCap = LineCap.Round;
            hoverRoutePen.LineJoin = LineJoin.Round;
            hoverRoutePen.Width = 5f;
            
            // The route and event markers start hidden; Hover and Select decide whether to show
            // them.
            RouteGUI = new UserRouteGUI(map, GPSUser.RouteHistory);
            RouteGUI.PathPen = hoverRoutePen;
            RouteGUI.PathBorderPen = null;
            RouteGUI.IsVisible = false;

            UserMarker = new UserMarker(map, gpsUser, subscriberList, gpsStatusManager);
            // Centres the marker on its position. For example, a 20×20 marker gets (-10, -10).
            // Integer division drops half a pixel for odd sizes.
            UserMarker.RenderOffset = new Point(-UserMarker.Width / 2, -UserMarker.Height / 2);

            PathMarkers = new RenderableGroup<HistoryEventMarker>(map);
            PathMarkers.Name = "PathMarkers";
            PathMarkers.IsVisible = false;
        }

        /// <summary>
        /// Removes all HistoryEventMarker objects from this PathMarkers that have
        /// the specified route set.
        /// </summary>
        /// <param name="route"></param>
        /// <returns></returns>
        public List<HistoryEventMarker> RemoveHistoryMarkersFor(GPSRoute route) {
            // Matches are collected over a snapshot and removed in a second pass, so PathMarkers
            // is not changed while it is being enumerated. Removed markers are returned to the
            // caller and are not disposed here.
            List<HistoryEventMarker> markersToDel = new List<HistoryEventMarker>();
            foreach (HistoryEventMarker mngui in PathMarkers.ToArray()) {
                HistoryEventMarker marker = (HistoryEventMarker)mngui;
                if (marker.Route == route) {
                    markersToDel.Add(marker);
                }
            }
            foreach (HistoryEventMarker marker in markersToDel) {
                bool ok = PathMarkers.Remove(marker);
                System.Diagnostics.Debug.Assert(ok, "Failed to remove marker.");
            }
            return markersToDel;
        }

        /// <summary>
        /// Sets the opacity of all markers in the specified group by first
        /// checking if the IRenderable is a <code>MarkerGUI</code> object
        /// that has an image.
        /// </summary>
        /// <param name="renderables"></param>
        /// <param name="opacity"></param>
        void SetOpacity(RenderableGroup<HistoryEventMarker> renderables, float opacity) {
            // A ToArray snapshot is iterated. Items that are not MarkerGUI, or that have no image,
            // are left unchanged.
            foreach (IRenderable ren in renderables.ToArray()) {
                if (ren is MarkerGUI) {
                    MarkerGUI markerGUI = (MarkerGUI)ren;
                    if (markerGUI.Image != null) {
                        markerGUI.Image.Opacity = opacity;
                    }
                }
            }
        }

        /// <summary>
        /// Called to notify the GUI that it is to render its PathMarkers and RouteGUI
        /// in a way that indicates that the user is selected and we should show the 
        /// routes and the markers opaquely on the screen.
        /// </summary>
        public void SelectedWithOpaqueRoute() {
            SetOpacity(PathMarkers, 1.0f);
            RouteGUI.PathPen = selectedRoutePen;
            RouteGUI.PathBorderPen = selectedRouteBorderPen;
        }

        /// <summary>
        /// Called to notify the GUI that it is to render its PathMarkers and RouteGUI
        /// in a way that indicates that the user is selected but should render its
        /// routes and markers with reduced opacity because there are subscribers above
        /// the map, so we don't want to obstruct them.
        /// </summary>
        public void SelectedWithTransparentRoute() {
            // Markers drop to half opacity and the route uses the hover pen (alpha 102), so both
            // stay see-through over the map.
            SetOpacity(PathMarkers, 0.5f);
            RouteGUI.PathPen = hoverRoutePen;
            RouteGUI.PathBorderPen = null;
        }

        /// <summary>
        /// Called to notify this GUI that it is to render the GPSUser that is hovered over
        /// by mouse.
        /// </summary>
        public void Hover(bool showEvents, bool showRoutes) {
            // Hover changes only the state, visibility and route pens; ZOrder and Color are
            // untouched.
            UserMarker.State = UserMarkerState.Hovered;

            PathMarkers.IsVisible = showEvents;
            SetOpacity(PathMarkers, 0.5f);

            RouteGUI.IsVisible = showRoutes;
            RouteGUI.PathPen = hoverRoutePen;
            RouteGUI.PathBorderPen = null;
        }
        /// <summary>
        /// Called to notify this GUI that the hovered user is no longer hovered
        /// and it should not render or prepare to render any markers.
        /// </summary>
        public void Unhover() {
            UserMarker.State = UserMarkerState.Normal;

            RouteGUI.IsVisible = false;
            PathMarkers.IsVisible = false;
        }

        /// <summary>
        /// Called when this user marker was newly selected. Sets the background color of the user marker
        /// to <code>Color.LightGreen</code>
        /// </summary>
        public void Select(bool showEvents, bool showRoutes) {
            // Raised one above DEFAULT_Z_ORDER while selected; Unselect restores the default.
            UserMarker.ZOrder = MapGUI.UserMarker.DEFAULT_Z_ORDER + 1;
            UserMarker.State = UserMarkerState.Selected;
            UserMarker.Color = Color.LightGreen;
            
            PathMarkers.IsVisible = showEvents;
            SetOpacity(PathMarkers, 1.0f);

            RouteGUI.IsVisible = showRoutes;
            RouteGUI.PathPen = selectedRoutePen;
            RouteGUI.PathBorderPen = selectedRouteBorderPen;
        }

        /// <summary>
        /// Called to notify this GUI that it is no longer selected and that it shouldn't
        /// prepare to render anything related to routes or events.
        /// </summary>
        public void Unselect() {
            UserMarker.ZOrder = MapGUI.UserMarker.DEFAULT_Z_ORDER;
            UserMarker.State = UserMarkerState.Normal;
            PathMarkers.IsVisible = false;
            RouteGUI.IsVisible = false;
        }

        /// <summary>
        /// Disposes other objects held by this class, which
        /// are likely unmanaged resources.
        /// </summary>
        public void Dispose() {
            // Each field is nulled after disposal, so a second Dispose does nothing. After
            // Dispose, Hover, Select and the other state methods throw NullReferenceException,
            // because RouteGUI, UserMarker and PathMarkers are null.
            if (hoverTextStyle != null) {
                hoverTextStyle.Dispose();
                hoverTextStyle = null;
            }
            if (selectedTextStyle != null) {
                selectedTextStyle.Dispose();
                selectedTextStyle = null;
            }
            if (normalTextStyle != null) {
                normalTextStyle.Dispose();
                normalTextStyle = null;
            }
            if (hoverRoutePen != null) {
                hoverRoutePen.Dispose();
                hoverRoutePen = null;
            }
            if (selectedRoutePen != null) {
                selectedRoutePen.Dispose();
                selectedRoutePen = null;
            }
            if (selectedRouteBorderPen != null) {
                selectedRouteBorderPen.Dispose();
                selectedRouteBorderPen = null;
            }
            if (RouteGUI != null) {
                RouteGUI.Dispose();
                RouteGUI = null;
            }
            if (UserMarker != null) {
                UserMarker.Dispose();
                UserMarker = null;
            }
            if (PathMarkers != null) {
                PathMarkers.Dispose();
                PathMarkers = null;
            }
        }
    }
}
