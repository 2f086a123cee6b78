/*
 * Acts as a GPS control that takes no live fixes. Its settings-backed members all read a
 * GPSFileSettings that is constructed but never loaded, so they report default values. The
 * constructor builds a status manager from a null geocoder and a distance filter sized by the
 * default GPS error threshold. It also builds a fence condition manager over an empty gateway
 * subscriber list and a route manager that never asks the map provider. Placemarker and fence
 * methods change nothing and return new empty lists. Dispose stops the route manager's worker
 * thread.
 */
using System;
using System.Collections.Generic;
using GMap.NET;
using SelvoRix;
using TurboVUi;

namespace GPSHandler
{
    /// <summary>
    /// An IGPSControl with no live fixes, for maps that only show what the caller puts on them
    /// (the archive viewer's replayed history, the settings editor's fence editors): the default
    /// GPS settings, no fences, placemarkers or routes, a settable distance unit, and a working
    /// stop/move status manager for the caller's own fixes.
    /// </summary>
    public class MockGPSControl : IGPSControl
    {
        private readonly GPSFileSettings settings = new GPSFileSettings();
        private readonly IGPSPointFilter pointFilter;

        public event ConditionMet OnGeofenceConditionMet;
        public event ConditionFinished OnGeofenceConditionFinished;
        public event Action<PlacemarkerFence> OnPlacemarkerAdded;
        public event Action<PlacemarkerFence> OnPlacemarkerRemoved;
        public event GPSUserUpdate OnGPSUserAddDelete;
        public event HistoryEventUpdate OnHistoryEventUpdate;
        public event RouteUpdate OnRouteUpdate;
        public event RouteCallback OnAnyRouteUpdate;
        public event GPSFrequencyStatusChanged OnGPSFrequencyStatusChanged;

        public MockGPSControl()
        {
            Geocoder = new NullReverseGeocoder();
            // The threshold is converted from feet to kilometres; this one filter is both handed
            // to the status manager and exposed through GPSPointFilter.
            pointFilter = new DistanceGPSPointFilter(DistanceGPSPointFilter.FeetToKilometers(settings.GPSErrorThresholdFeet));
            SubscriberGPSStatusManager = new SubscriberGPSStatusManager(Geocoder, pointFilter);
            // The gateway list starts empty and nothing here feeds it, so the subscriber list has
            // no gateway statuses.
            GeoFenceConditionManager = new GeoFenceConditionManager(new DispatchCore.UserManager.DispatchSubscriberList(new DispatchCore.Gateways.GatewaySubscriberList()));
            RouteRequestManager = new RouteRequestManager();
            // The manager's worker thread is already running; with this false, each request's
            // callback receives a null route unless the request was cancelled.
            RouteRequestManager.ShouldResolveRoute = false;
            // Set from the settings' speed units at start; the public setter lets the caller
            // change the unit later.
            DistanceConversion = DistanceConvertUtil.GetConvertFor(settings.SpeedUnits);
        }

        /// <summary>
        /// Fixes passed here are dropped; nothing is stored or raised.
        /// </summary>
        public void UpdateUserLocation(User user, DateTime dt, float lat, float lng, float speed, bool isInfoCurrent)
        {
        }

        public RouteRequestManager RouteRequestManager { get; private set; }
        public GeoFenceConditionManager GeoFenceConditionManager { get; private set; }
        public IEnumerable<GPSUser> GPSUsers { get { return new GPSUser[0]; } }
        /// <summary>
        /// Null for every user, matching the empty GPSUsers.
        /// </summary>
        public GPSUser GetGPSUserFor(User user) { return null; }
        public IReverseGeocoder Geocoder { get; private set; }
        public SubscriberGPSStatusManager SubscriberGPSStatusManager { get; private set; }
        public SubscriberGPSVisibilityManager SubscriberGPSVisibilityManager { get; } = new SubscriberGPSVisibilityManager(new User[0]);
        public double MinutesToTrackRoutes { get { return settings.MinutesToTrackRoutes; } }
        public IDistanceConvert DistanceConversion { get; set; }
        public IGPSPointFilter GPSPointFilter { get { return pointFilter; } }
        /// <summary>
        /// A new array on each read, so callers cannot change the list held by the settings.
        /// </summary>
        public MapType[] MapTypes { get { return settings.AllowedMapTypesCopy.ToArray(); } }
        public MapType SelectedMapType { get { return settings.SelectedMapType; } }
        public bool DisplaySelectedUser { get { return settings.DisplaySelectedUser; } }
        public bool DisplayAvailableUsers { get { return settings.DisplayAvailableUsers; } }
        public bool DisplayUnavailableUsers { get { return settings.DisplayUnavailableUsers; } }
        public bool ShowEvents { get { return settings.ShowEvents; } }
        public bool ShowRoutes { get { return settings.ShowRoutes; } }
        public AccessMode AccessMode { get { return settings.AccessMode; } }

        public void AddPlacemarker(PlacemarkerData placemarker) { }
        public void RemovePlacemarker(PlacemarkerData placemarker) { }
        /// <summary>
        /// Each call returns a fresh empty list, so additions by the caller are not kept.
        /// </summary>
        public List<PlacemarkerFence> GetPlacemarkers() { return new List<PlacemarkerFence>(); }
        public List<GeoFenceData> GetGeoFenceData() { return new List<GeoFenceData>(); }
        public List<ImageOverlayData> GetImageOverlayData() { return new List<ImageOverlayData>(); }
        public List<GPSViewPreset> GetGPSViewPresets() { return settings.PresetsCopy; }

        public void ClearUsers()
        {
            // Only the status manager is cleared; there is no user list of its own to clear.
            SubscriberGPSStatusManager.Clear();
        }

        public void Dispose()
        {
            // Wakes the worker and makes it return even if requests are still queued; those get no
            // callback.
            RouteRequestManager.Dispose();
        }
    }
}
