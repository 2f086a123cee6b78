/*
 * Takes GPS fixes for radio users and keeps, for each user, a route history, a status, a
 * visibility flag and a fresh or stale flag. It also checks geofence conditions and raises its
 * managers' events again to clients. UpdateUserLocation screens each fix, and AddHistoryEvent
 * feeds accepted fixes to the geofence manager, adds route segments and sends them to
 * RouteRequestManager; resolved routes come back through RouteCallback, which swaps in the
 * detailed path. A one-second timer compares each user's last fix time with the configured
 * frequency. LoadSettings runs at construction and again on every settings change, and rebuilds
 * all fence conditions each time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DispatchCore;
using DispatchCore.UserManager;
using DispatchCore.Gateways;
using TurboVUi;
using System.Timers;
using GMap.NET;
using System.Threading;
using GMap.NET.Internals;
using SelvoRix;
using System.Collections;
using System.IO;

namespace GPSHandler
{   
    ///<summary>
    /// DefaultGPSControl prvides a default implementation of IGPSControl. 
    ///</summary>
    public class DefaultGPSControl : IGPSControl, IDisposable
    {
        /// <summary>
        /// Maps each User to its GPSUser. GetOrCreateGPSUser adds entries, and ClearUsers and
        /// Dispose empty the map. ClearUsers locks it while copying and clearing; the other
        /// accesses in this class take no lock.
        /// </summary>
        private readonly UserHash<GPSUser> gpsUserHash;
        /// <summary>
        /// Holds the active fence condition logic. Its added and removed events hook or unhook this
        /// control's condition handlers, so clients hear only from conditions the manager currently
        /// holds.
        /// </summary>
        private readonly GeoFenceConditionManager geofenceLogicManager;
        private readonly RouteRequestManager routeRequestManager;        
        private readonly PlacemarkerManager placemarkerManager;
        /// <summary>
        /// Distance filter built from the settings' error threshold converted to kilometres. The
        /// status manager shares it, and AddHistoryEvent uses it to drop jitter between consecutive
        /// fixes.
        /// </summary>
        private readonly IGPSPointFilter pointFilter;
        private readonly SubscriberGPSStatusManager gpsStatusManager;
        /// <summary>
        /// Fires every 1000 ms. Each tick re-evaluates every user's fresh or stale flag in
        /// gpsLastUpdateTimer_Elapsed.
        /// </summary>
        private readonly System.Timers.Timer gpsLastUpdateTimer;
        /// <summary>
        /// Seconds a user may go without a fix before the timer marks it STALE. LoadSettings sets
        /// it.
        /// </summary>
        private double gpsUpdateFrequencySeconds;
        /// <summary>
        /// Route history length handed to the RoutePath of each newly created GPSUser. LoadSettings
        /// also pushes it to existing users.
        /// </summary>
        private double minutesToTrackRoutes;
        /// <summary>
        /// Copy of the settings' geofence list, rebuilt on each LoadSettings; GetGeoFenceData hands
        /// out a new list over it.
        /// </summary>
        private readonly List<GeoFenceData> geofenceData;
        /// <summary>
        /// Copy of the settings' image overlays, rebuilt on each LoadSettings.
        /// </summary>
        private readonly List<ImageOverlayData> imageOverlays;
        /// <summary>
        /// Copy of the settings' view presets, rebuilt on each LoadSettings.
        /// </summary>
        private readonly List<GPSViewPreset> gpsViewPresets;

        /// <summary>
        /// Private backing event; the public accessor below forwards subscriptions here so the
        /// handlers in this class can test it for null and raise it.
        /// </summary>
        private event Action<PlacemarkerFence> _OnPlacemarkerAdded;
        public event GPSHandler.Action<PlacemarkerFence> OnPlacemarkerAdded
        {
            add
            {
                _OnPlacemarkerAdded += value;
            }
            remove
            {
                _OnPlacemarkerAdded -= value;
            }
        }

        private event Action<PlacemarkerFence> _OnPlacemarkerRemoved;
        public event GPSHandler.Action<PlacemarkerFence> OnPlacemarkerRemoved
        {
            add
            {
                _OnPlacemarkerRemoved += value;
            }
            remove
            {
                _OnPlacemarkerRemoved -= value;
            }
        }

        private event ConditionMet _OnGeofenceConditionMet;
        /// <summary>
        /// Notify listeners of all condition met events.
        /// </summary>
        /// <remarks>
        /// Clients wishing to handle particular cases should check the current fence state against their 
        /// required conditions.
        /// </remarks>
        public event ConditionMet OnGeofenceConditionMet
        {
            add { this._OnGeofenceConditionMet += value; }
            remove { this._OnGeofenceConditionMet -= value; }
        }

        private event ConditionFinished _OnGeofenceConditionFinished;
        /// <summary>
        /// Notify lsiteners of all condition finished events
        /// </summary>
        /// <remarks>
        /// Clients wishing to handle particular cases should check the current fence state against their
        /// required conditions.
        /// </remarks>
        public event ConditionFinished OnGeofenceConditionFinished
        {
            add { this._OnGeofenceConditionFinished += value; }
            remove { this._OnGeofenceConditionFinished -= value; }
        }

        private event GPSUserUpdate _OnGPSUserUpdate;
        /// <summary>
        /// Clients subscribe here to _OnGPSUserUpdate. GetOrCreateGPSUser raises it with ADD for
        /// each new user, and ClearUsers raises it with REMOVE for all users at once.
        /// </summary>
        public event GPSUserUpdate OnGPSUserAddDelete
        {
            add { this._OnGPSUserUpdate += value; }
            remove { this._OnGPSUserUpdate -= value; }
        }

        private event HistoryEventUpdate _OnHistoryEventUpdate;
        /// <summary>
        /// Raised with ADD for each accepted fix and with REMOVE when a GPSUser drops a history
        /// event.
        /// </summary>
        public event HistoryEventUpdate OnHistoryEventUpdate
        {
            add { this._OnHistoryEventUpdate += value; }
            remove { this._OnHistoryEventUpdate -= value; }
        }

        private event RouteUpdate _OnRouteUpdate;
        /// <summary>
        /// Raised with ADD, CHANGE or REMOVE as a user's route history gains, replaces or loses
        /// segments.
        /// </summary>
        public event RouteUpdate OnRouteUpdate
        {
            add { this._OnRouteUpdate += value; }
            remove { this._OnRouteUpdate -= value; }
        }

        private event RouteCallback _OnAnyRouteUpdate;
        /// <summary>
        /// Forwards every route RouteRequestManager resolves, whoever requested it.
        /// </summary>
        public event GPSHandler.RouteCallback OnAnyRouteUpdate
        {
            add { this._OnAnyRouteUpdate += value; }
            remove { this._OnAnyRouteUpdate -= value; }
        }

        private event GPSFrequencyStatusChanged _OnGPSFrequencyStatusChanged;
        /// <summary>
        /// Raised from the timer thread only when a user's fresh or stale flag actually changes.
        /// </summary>
        public event GPSFrequencyStatusChanged OnGPSFrequencyStatusChanged
        {
            add { this._OnGPSFrequencyStatusChanged += value; }
            remove { this._OnGPSFrequencyStatusChanged -= value; }
        }        
        /// <summary>
        /// The default constructor for DefaultGPSControl.
        /// </summary>
        /// <remarks>
        /// Constructs a DefaultGPSControl object with an empty subscriber list.
        /// </remarks>
        public DefaultGPSControl()
            : this(new GPSFileSettings(), new DispatchSubscriberList(new GatewaySubscriberList()), new NullReverseGeocoder(), "")
        {
        }
        ///<summary>
        /// Alternate Constructor
        ///</summary>
        ///<param name="gpsFileSettings">
        /// All settings relevant to GPS mapping, such as tracking length, last GPS packet update frequency, units of measurement, etc. 
        /// An encoded object of this type is stored as an .ndx file for GPS mapping.
        ///</param>
        ///<param name="subscriberList">
        /// Subscriber query receiver, which will be used to retrieve subscribers without additional network traffic.
        ///</param>
        ///<param name="reverseGeocoder">
        /// Reverse geocoder that will be used to resolve GPS coordinates to addresses
        ///</param>
        ///<param name="allUsersDataDir">
        /// Path to .ndx files that store geosettings
        ///</param>
        ///<exception cref="System.ArgumentNullException">
        /// reverseGeocoder or subscriberList is null.
        ///</exception>
        public DefaultGPSControl(GPSFileSettings gpsFileSettings, DispatchSubscriberList subscriberList, IReverseGeocoder reverseGeocoder, string allUsersDataDir)
        {
            // gpsFileSettings gets no null check here; LoadSettings would fail on it later.
            if (subscriberList == null) throw new ArgumentNullException("Subscriber list cannot be null");
            if (reverseGeocoder == null) throw new ArgumentNullException("Reverse geocoder cannot be null");
            this.Geocoder = reverseGeocoder;
            string dataDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);

            geofenceData = new List<GeoFenceData>();
            imageOverlays = new List<ImageOverlayData>();
            gpsViewPresets = new List<GPSViewPreset>();

            // The timer starts here, so ticks can begin before the rest of construction finishes.
            gpsLastUpdateTimer = new System.Timers.Timer(1000.0);
            gpsLastUpdateTimer.Elapsed += new ElapsedEventHandler(gpsLastUpdateTimer_Elapsed);
            gpsLastUpdateTimer.Start();
            AdvancedFeaturesAllowed = true;            
            gpsUserHash = new UserHash<GPSUser>();

            // The manager's add and remove events are hooked before any fence is added, so every
            // condition it later gains or loses is wired or unwired here.
            geofenceLogicManager = new GeoFenceConditionManager(subscriberList);                        
            geofenceLogicManager.OnFenceConditionAdded +=new FenceConditionAdded(geofenceLogicManager_OnFenceConditionAdded);
            geofenceLogicManager.OnFenceConditionRemove +=new FenceConditionRemoved(geofenceLogicManager_OnFenceConditionRemove);

            // The placemarker manager adds its marker fences through the geofence manager.
            // allUsersDataDir is passed straight through.
            placemarkerManager = new PlacemarkerManager(geofenceLogicManager, allUsersDataDir);
            placemarkerManager.OnPlacemarkerAdded += new GPSHandler.Action<PlacemarkerFence>(placemarkerManager_OnPlacemarkerAdded);
            placemarkerManager.OnPlacemarkerRemoved += new GPSHandler.Action<PlacemarkerFence>(placemarkerManager_OnPlacemarkerRemoved);

            // The threshold is in feet; for example, 100 ft becomes 100 / 3280.84 ≈ 0.0305 km for
            // the filter.
            pointFilter = new DistanceGPSPointFilter(DefaultGPSControl.feetToKilometers(gpsFileSettings.GPSErrorThresholdFeet));
            gpsStatusManager = new SubscriberGPSStatusManager(this.Geocoder, pointFilter);
            routeRequestManager = new RouteRequestManager();
            // LoadSettings uses the route, placemarker and geofence managers, so it must come
            // after all of them are built.
            LoadSettings(gpsFileSettings);
            // A change of the settings (the settings dialog's OK) is loaded again.
            gpsFileSettings.OnGPSFileSettingsChanged += () => LoadSettings(gpsFileSettings);
            // Resolved routes from any request go through routeRequestManager_OnAnyRouteResolved
            // to OnAnyRouteUpdate subscribers.
            routeRequestManager.OnAnyRouteResolved += new RouteCallback(routeRequestManager_OnAnyRouteResolved);
        }

        /// <summary>
        /// Converts feet to kilometers according to the formula 
        ///    1 km = 3280.84 ft.    
        /// </summary>
        /// <param name="feet">The value in feet to convert to kilometers</param>
        /// <returns>The distance measured in kilometers</returns>
        private static double feetToKilometers(double feet)
        {
            // Feet per kilometre: 3280.84 ft gives 1.0 km, and 1640.42 ft gives 0.5 km.
            const double conversionFactor = 3280.84;
            double distInKm = feet / conversionFactor;
            return distInKm;
        }

        ///<summary>
        /// gets the IGPSPointFilter associated with this GPS control.
        ///</summary>
        public IGPSPointFilter GPSPointFilter
        {
            get
            {
                return pointFilter;
            }
        }

        public SubscriberGPSStatusManager SubscriberGPSStatusManager
        {
            get
            {
                return gpsStatusManager;
            }
        }

        /// <summary>
        /// A user is shown from its first fix until hidden.
        /// </summary>
        public SubscriberGPSVisibilityManager SubscriberGPSVisibilityManager { get; } = new SubscriberGPSVisibilityManager(new User[0]);

        /// <summary>
        /// Unhooks the marker's fence from this control's condition handlers before clients hear of
        /// the removal, so no condition event follows a removal notice.
        /// </summary>
        private void placemarkerManager_OnPlacemarkerRemoved(PlacemarkerFence marker)
        {
            UnloadFenceConditionLogic(marker.Geofence);
            if (_OnPlacemarkerRemoved != null)
            {
                _OnPlacemarkerRemoved(marker);
            }
        }

        /// <summary>
        /// Hooks the new marker's fence to the condition handlers, then tells clients.
        /// </summary>
        private void placemarkerManager_OnPlacemarkerAdded(PlacemarkerFence marker)
        {
            LoadFenceConditionLogic(marker.Geofence);
            if (_OnPlacemarkerAdded != null)
            {
                _OnPlacemarkerAdded(marker);
            }
        }

        /// <summary>
        ///  Gets the reverse geocoder associated with this GPS control.
        /// </summary>
        public IReverseGeocoder Geocoder
        {
            get;
            private set;
        }

        /// <summary>
        /// Removes all users from the internal user hash, and notifies clients of the removed users
        /// </summary>
        public void ClearUsers()
        {
            // The users are copied and the map cleared under the lock. The status reset and the
            // REMOVE notification then run outside it and carry the full set of users removed.
            GPSUser[] users = null;
            lock (gpsUserHash)
            {
                users = gpsUserHash.GetValues();
                gpsUserHash.Clear();
            }
            SubscriberGPSStatusManager.Clear();
            if (this._OnGPSUserUpdate != null) this._OnGPSUserUpdate(UpdateType.REMOVE, users);
        }

        /// <summary>
        /// Builds a composite check holding one FenceHitCheck on a circle of data.RadiusKm around
        /// the marker, with an empty user list and condition id 0.
        /// </summary>
        internal static AbstractFenceConditionLogic CreateFenceForMarker(PlacemarkerData data)
        {
            //create a circle of radius data.RadiusKm centered at data.Lat, data.Lng
            string name = "";

            // Marker fences use condition id 0, no users, a HIT_TEST condition and point-based hit
            // testing.
            FenceConditionFileSettings settings = new FenceConditionFileSettings(0, new User[0], "", FenceType.HIT_TEST, HitTestType.INSIDE);
            
            // With no ViewName, the fence is named from the text of imageEnum.
            if (String.IsNullOrEmpty(data.ViewName))
            {
                name = "" + data.imageEnum;
            }
            else name = data.ViewName;
            
            settings.SetName(name);

            // Every marker circle carries the fixed name "Marker". Its radius is in kilometres and
            // is measured with GMapsDistanceMeasurer.
            CircleGeoFence circleFence1 = new CircleGeoFence("Marker", data.Lat, data.Lng, data.RadiusKm, new GMapsDistanceMeasurer());
            FenceHitCheck fenceCheck1 = new FenceHitCheck(circleFence1, settings);
            CompositeFenceCheck composite = new CompositeFenceCheck(circleFence1, settings, new AbstractFenceConditionLogic[] { fenceCheck1 });
            return composite;
        }

        /// <summary>
        /// Returns a new list holding only placemarkers whose MapBubble is not None; markers with
        /// no bubble are left out.
        /// </summary>
        public List<PlacemarkerFence> GetPlacemarkers()
        {
            List<PlacemarkerFence> fences = new List<PlacemarkerFence>();
            List<PlacemarkerFence> markers = new List<PlacemarkerFence>(this.placemarkerManager.GetPlacemarkerFences());

            Func<PlacemarkerFence, bool> predicate = (PlacemarkerFence p) =>
            {
                return p.PlacemarkerData.MapBubble != MapBubble.None;
            };

            fences = markers.Where(predicate).ToList(); 
            
            return fences;
        }

        /// <summary>
        /// Returns a new list each call, so callers can add or remove items without changing this
        /// control's own list.
        /// </summary>
        public List<GeoFenceData> GetGeoFenceData()
        {
            List<GeoFenceData> data = new List<GeoFenceData>();
            data.AddRange(this.geofenceData);
            return data;
        }

        public List<ImageOverlayData> GetImageOverlayData()
        {
            List<ImageOverlayData> overlay = new List<ImageOverlayData>();
            overlay.AddRange(this.imageOverlays);
            return overlay;
        }

        public List<GPSViewPreset> GetGPSViewPresets()
        {
            List<GPSViewPreset> presets = new List<GPSViewPreset>();
            presets.AddRange(this.gpsViewPresets);
            return presets;
        }

        /// <summary>
        /// The placemarker manager's added event then runs placemarkerManager_OnPlacemarkerAdded,
        /// which wires the marker's fence and notifies clients.
        /// </summary>
        public void AddPlacemarker(PlacemarkerData placemarker)
        {
            placemarkerManager.Add(placemarker);
        }

        /// <summary>
        /// Removal also flows back through placemarkerManager_OnPlacemarkerRemoved, which unhooks
        /// the fence and notifies clients.
        /// </summary>
        public void RemovePlacemarker(PlacemarkerData placemarker)
        {
            placemarkerManager.RemovePlacemarker(placemarker);
        }
      
        /// <summary>
        /// Keeps handler wiring in step with the manager's contents on removal.
        /// </summary>
        private void geofenceLogicManager_OnFenceConditionRemove(AbstractFenceConditionLogic fenceCondition)
        {
            UnloadFenceConditionLogic(fenceCondition);
        }

        /// <summary>
        /// Keeps handler wiring in step with the manager's contents on addition.
        /// </summary>
        private void geofenceLogicManager_OnFenceConditionAdded(AbstractFenceConditionLogic fenceCondition)
        {
            LoadFenceConditionLogic(fenceCondition);
        }

        ///<summary>
        /// Gets the GeoFenceConditionManager associated with this GPSControl
        ///</summary>
        public GeoFenceConditionManager GeoFenceConditionManager
        {
            get { return geofenceLogicManager; }
        }

        ///<summary>
        /// Provides a message posted from the gateway signaling a location update for a particular subscriber radio.
        ///</summary>
        ///<param name="user">The user for which to update the GPS location</param>
        ///<param name="dt">A DateTime object containing the UTC time at which that user's GPS fix occurred</param>
        ///<param name="lat">The latitude, in degrees, of the user's location</param>
        ///<param name="lng">The longitude, in degrees of the current GPS position </param>
        ///<param name="speed">The speed, in kilometers per hour, measured from the passed dateTime and latitude/longitude coordinate</param>
        ///<param name="isInfoCurrent">Indicates whether the passed information is still current as of the last GPS POST event. Used to skip updates for users already up-to-date</param>
        ///<exception cref="System.ArgumentNullException">
        /// user parameter is null. 
        ///</exception>
        public void UpdateUserLocation(User user, DateTime dt, float lat, float lng, float speed, bool isInfoCurrent)
        {
            if (user == null)
            {
                throw new ArgumentNullException("Cannot pass null user.");
            }            

            // Only non-group radio users are tracked. A fix with latitude or longitude exactly 0
            // is dropped entirely.
            if (user.isMototrboRadio && !user.isGroup && lat != 0.0f && lng != 0.0f)
            {
                // A negative speed is clamped to 0 before it reaches the filter or the history.
                speed = Math.Max(0.0f, speed);   
                // Reduces to: the info is current, or the user has no GPSUser yet. An old report
                // still seeds history for a user never seen before, but is skipped for one already
                // tracked.
                bool recentUpdateToUserHistory = isInfoCurrent || (!isInfoCurrent && GetGPSUserFor(user) == null);                
                // The timestamp is relabelled as UTC without conversion, so callers must already
                // pass UTC.
                GPSHistoryEventV2 evt = new GPSHistoryEventV2(DateTime.SpecifyKind(dt, DateTimeKind.Utc), user, 0, 0, lat, lng, speed);
                if (recentUpdateToUserHistory)
                {
                    AddHistoryEvent(user, evt);
                }

                
                // The status is also tracked for an old report when the status manager has nothing
                // for this user yet. An old report for a known user with a status changes nothing.
                if (recentUpdateToUserHistory || SubscriberGPSStatusManager.GetStatus(user) == null)
                {
                    SubscriberGPSStatusManager.TrackStatus(evt);
                }
            }
        }

        /// <summary>
        /// Runs on a timer thread every second. A user with no MostRecentPoint gets an age of
        /// double.MaxValue and is always STALE. For example, with a 30 s frequency, a point 45 s
        /// old gives STALE and a point 10 s old gives FRESH. The event fires only on a change.
        /// </summary>
        private void gpsLastUpdateTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            double timeSinceUpdate = 0.0 ;
            {
                
                GPSFrequency newFrequency;

                foreach (GPSUser user in GPSUsers)
                {
                    timeSinceUpdate = double.MaxValue;

                    if (user.MostRecentPoint != null)
                    {
                        
                        timeSinceUpdate = (DateTime.UtcNow - user.MostRecentPoint.TimeStamp).TotalSeconds;
                    }
                    newFrequency = GPSFrequency.FRESH;
                    if (timeSinceUpdate > gpsUpdateFrequencySeconds)
                    {
                        newFrequency = GPSFrequency.STALE;
                    }
                    if (newFrequency != user.GPSFrequencyStatus)
                    {
                        user.GPSFrequencyStatus = newFrequency;
                        if (_OnGPSFrequencyStatusChanged != null) _OnGPSFrequencyStatusChanged(user);
                    }
                }
            }
        }

        public RouteRequestManager RouteRequestManager
        {
            get { return routeRequestManager; }
        }

        /// <summary>
        /// Forwards each resolved route with its originating request to OnAnyRouteUpdate
        /// subscribers.
        /// </summary>
        private void routeRequestManager_OnAnyRouteResolved(GMap.NET.MapRoute route, RouteRequest request)
        {
            if (this._OnAnyRouteUpdate != null)
            {
                this._OnAnyRouteUpdate(route, request);
            }
        }

        public bool AdvancedFeaturesAllowed
        {
            get;
            set;
        }

        /// <summary>
        /// Target for every wired fence's OnConditionMet; it passes the fence state through
        /// unchanged.
        /// </summary>
        private void fenceCheck_OnConditionMet(FenceConditionState state)
        {
            if (this._OnGeofenceConditionMet != null)
            {
                this._OnGeofenceConditionMet(state);
            }
        }

        /// <summary>
        /// Target for every wired fence's OnConditionFinished.
        /// </summary>
        private void fenceCheck_OnConditionFinished(FenceConditionState state)
        {
            if (this._OnGeofenceConditionFinished != null) _OnGeofenceConditionFinished(state);
        }

        /// <summary>
        /// Clears the in-memory and disk tile caches first so tiles from the imported file are not
        /// mixed with older cached ones. Returns the import result from GMaps.
        /// </summary>
        public static bool ImportOfflineMap(string offlineSQLiteCachePath)
        {
            // Remove cached data before importing new
            ClearMapDatabase();
            GMaps.Instance.MemoryCache.Clear();
            return GMaps.Instance.ImportFromGMDB(offlineSQLiteCachePath);
        }

        /// <summary>
        /// Clears all cached map data that is stored on the disk.
        /// </summary>
        public static void ClearMapDatabase()
        {
            // Clear memory cache
            GMaps.Instance.MemoryCache.Clear();
            PureImageCache primaryCache = GMaps.Instance.PrimaryCache;
            PureImageCache secondaryCache = GMaps.Instance.SecondaryCache;
            // DateTime.MaxValue as the cutoff makes every stored tile older than the limit, so
            // both caches are emptied.
            primaryCache.DeleteOlderThan(DateTime.MaxValue, null);
            secondaryCache.DeleteOlderThan(DateTime.MaxValue, null);
        }

        /// <summary>
        /// Stops and releases the timer so no further staleness ticks run, and disposes the route
        /// manager this control created.
        /// </summary>
        public void Dispose()
        {
            gpsUserHash.Clear();
            gpsLastUpdateTimer.Stop();
            gpsLastUpdateTimer.Dispose();
            this.routeRequestManager.Dispose();
        }

        /// <summary>
        /// Set by LoadSettings from SpeedUnits to a mile or kilometre converter.
        /// </summary>
        public IDistanceConvert DistanceConversion { get; private set; }
       
        #region Load Settings      
        /// <summary>
        /// Applies settings in this order: scalar values, unloading all fence conditions, route
        /// length for existing users, route resolving, the unit converter, placemarker fences,
        /// presets, geofence copies, overlays, and finally a rebuild of every fence condition.
        /// </summary>
        private void LoadSettings(GPSFileSettings settings)
        {
            gpsUpdateFrequencySeconds = settings.GPSUpdateFrequencySeconds;
            minutesToTrackRoutes = settings.MinutesToTrackRoutes;
            ShowRoutes = settings.ShowRoutes;
            ShowEvents = settings.ShowEvents;
            SelectedMapType = settings.SelectedMapType;
            DisplaySelectedUser = settings.DisplaySelectedUser;
            DisplayUnavailableUsers = settings.DisplayUnavailableUsers;
            DisplayAvailableUsers = settings.DisplayAvailableUsers;
            MapTypes = settings.AllowedMapTypesCopy.ToArray();
            MinutesToTrackRoutes = settings.MinutesToTrackRoutes;
            AccessMode = settings.AccessMode;
            // Must come before LoadPlacemarkerFences and LoadAllFenceConditions, because it clears
            // the geofence manager and would drop anything added earlier.
            UnloadFenceConditions();
            foreach (var user in gpsUserHash.GetValues())
            {
                // Existing users pick up a changed history length at once; new users get it
                // through minutesToTrackRoutes.
                user.RouteHistory.MinutesToTrackRoutes = settings.MinutesToTrackRoutes;
            }
            routeRequestManager.ShouldResolveRoute = settings.shouldRequestRoutes;
            switch (settings.SpeedUnits)
            {
                case DistanceUnit.Mile:
                    this.DistanceConversion = new MileUnitConverter();
                    break;
                case DistanceUnit.Kilometer:
                    this.DistanceConversion = new KilometerUnitConverter();
                    break;
                default:
                    // Any unit other than Mile or Kilometer throws here. The fields above are
                    // already updated and the fence conditions stay unloaded.
                    throw new NotImplementedException("Unhandled unit type " + settings.SpeedUnits);
            }
            LoadPlacemarkerFences();
            LoadGPSViewPresets(settings);

            LoadGeofenceData(settings);
            LoadImageOverlayData(settings);
            LoadAllFenceConditions(settings);
        }

        /// <summary>
        /// Re-adds each placemarker's fence, since UnloadFenceConditions has just emptied the
        /// manager.
        /// </summary>
        private void LoadPlacemarkerFences()
        {
            foreach (PlacemarkerFence placemarkerFence in placemarkerManager.GetPlacemarkerFences())
            {
                this.geofenceLogicManager.Add(placemarkerFence.Geofence);
            }
        }

        ///<summary>
        /// This should be called after we load new presets from the settings file. This way, when we create our placemarkers, they will have access to this info.
        ///</summary>
        private void LoadGPSViewPresets(GPSFileSettings settings)
        {
            // Cleared first so presets removed from the settings are gone after a reload.
            this.gpsViewPresets.Clear();
            foreach (GPSViewPreset preset in settings.PresetsCopy)
            {
                this.gpsViewPresets.Add(new GPSViewPreset(preset));
            }
        }

        private void LoadImageOverlayData(GPSFileSettings settings)
        {
            // Cleared first so overlays removed from the settings disappear.
            this.imageOverlays.Clear();
            foreach (ImageOverlayData image in settings.ImageOverlayData)
            {
                this.imageOverlays.Add(new ImageOverlayData(image));
            }
        }

        private void LoadGeofenceData(GPSFileSettings settings)
        {
            this.geofenceData.Clear();
            foreach (GeoFenceData fence in settings.GeoFenceData)
            {
                // Each fence is stored as a Clone of the settings object rather than the settings
                // instance itself.
                this.geofenceData.Add((GeoFenceData)fence.Clone());
            }
        }

        private void UnloadFenceConditions()
        {
            // ToArray takes a snapshot so the loop is not walking the manager's collection while
            // handlers are unhooked. The manager is cleared once, afterwards.
            foreach (AbstractFenceConditionLogic fenceCheck in geofenceLogicManager.ToArray())
            {
                UnloadFenceConditionLogic(fenceCheck);
            }
            geofenceLogicManager.Clear();
        }

        /// <summary>
        /// Removing a delegate that is not attached does nothing, so this is harmless for fences
        /// that were never wired.
        /// </summary>
        private void UnloadFenceConditionLogic(AbstractFenceConditionLogic checker)
        {
            checker.OnConditionMet -= new ConditionMet(fenceCheck_OnConditionMet);
            checker.OnConditionFinished -= new ConditionFinished(fenceCheck_OnConditionFinished);
        }

        /// <summary>
        /// Builds the logic for one condition of one fence, wires its events, then adds it to the
        /// manager.
        /// </summary>
        private void LoadFenceCondition(FenceConditionFileSettings temp, GeoFenceData fence)
        {
            FenceConditionLogicBuilder builder = new FenceConditionLogicBuilder();
            AbstractFenceConditionLogic fenceLogic = builder.GetFenceLogicFor(fence, temp);            
            this.LoadFenceConditionLogic(fenceLogic);
            geofenceLogicManager.Add(fenceLogic);
        }

        /// <summary>
        /// Removing before adding keeps each handler attached once. LoadFenceCondition wires a
        /// fence and then adds it to the manager, whose added event calls this method again;
        /// without the removals, every event would reach clients twice.
        /// </summary>
        private void LoadFenceConditionLogic(AbstractFenceConditionLogic logic)
        {
            logic.OnConditionFinished -= new ConditionFinished(fenceCheck_OnConditionFinished);
            logic.OnConditionMet -= new ConditionMet(fenceCheck_OnConditionMet);
            logic.OnConditionMet += new ConditionMet(fenceCheck_OnConditionMet);
            logic.OnConditionFinished += new ConditionFinished(fenceCheck_OnConditionFinished);
        }

        /// <summary>
        /// Conditions from each stored geofence come first, then those of the global fence, which
        /// settings always provide here.
        /// </summary>
        private void LoadAllFenceConditions(GPSFileSettings settings)
        {
            foreach (GeoFenceData fence in settings.GeoFenceData)
            {
                foreach (var temp in fence.FenceConditionData)
                {
                    this.LoadFenceCondition(temp, fence);
                }
            }

            foreach (var temp in settings.globalFence.FenceConditionData)
            {                
                this.LoadFenceCondition(temp, settings.globalFence);
            }
        }
        #endregion

        
        #region History

        /// <summary>
        /// Enumerates the current values of the user map.
        /// </summary>
        public IEnumerable<GPSUser> GPSUsers
        {
            get
            {
                return gpsUserHash.GetValues();
            }
        }

        /// <summary>
        /// Returns null for a user that has had no accepted history event since the last
        /// ClearUsers.
        /// </summary>
        public GPSUser GetGPSUserFor(User user)
        {
            if (gpsUserHash.ContainsKey(user))
            {
                return gpsUserHash[user];
            }
            return null;
        }

        /// <summary>
        /// On the first event for a user, creates a GPSUser with the current route length and hooks
        /// its four events. It then stores the user, marks it visible and raises ADD. Later calls
        /// return the stored instance.
        /// </summary>
        private GPSUser GetOrCreateGPSUser(User user)
        {
            GPSUser gpsUser = GetGPSUserFor(user);      
            if (gpsUser == null)
            {
                RoutePath routeHistory = new RoutePath(minutesToTrackRoutes);
                gpsUser = new GPSUser(user, routeHistory);                
                gpsUser.OnUserGPSRouteAdded += new UserGPSRouteAdded(gpsUser_OnUserGPSRouteAdded);
                gpsUser.OnUserGPSRouteRemoved += new UserGPSRouteRemoved(gpsUser_OnUserGPSRouteRemoved);
                gpsUser.OnUserGPSRouteModified += new UserGPSRouteModified(gpsUser_OnUserGPSRouteModified);
                gpsUser.OnUserHistoryEventRemoved += new UserHistoryEventRemoved(gpsUser_OnUserHistoryEventRemoved);

                gpsUserHash[user] = gpsUser;
                SubscriberGPSVisibilityManager.SetVisibilityFor(user, true);

                if (_OnGPSUserUpdate != null)
                {
                    _OnGPSUserUpdate(UpdateType.ADD, new GPSUser[] { gpsUser });
                }
            }
            return gpsUser;
        }

        /// <summary>
        /// Relays a history event a GPSUser dropped as a REMOVE to OnHistoryEventUpdate.
        /// </summary>
        private void gpsUser_OnUserHistoryEventRemoved(GPSUser user, GPSPositionedHistoryEvent state)
        {
            if (_OnHistoryEventUpdate != null)
            {
                _OnHistoryEventUpdate(UpdateType.REMOVE, user, state);
            }
        }

        /// <summary>
        /// Relays a replaced segment as CHANGE with both the old and new routes.
        /// </summary>
        private void gpsUser_OnUserGPSRouteModified(GPSUser user, GPSRoute oldRoute, GPSRoute newRoute)
        {
            if (_OnRouteUpdate != null)
            {
                _OnRouteUpdate(UpdateType.CHANGE, user, oldRoute, newRoute);
            }
        }

        private void gpsUser_OnUserGPSRouteRemoved(GPSUser user, GPSRoute route)
        {
            //This should cancel before notification of route removal, so that the state is consistent            
            routeRequestManager.CancelRouteReqeustFor(route);
            if (_OnRouteUpdate != null)
            {
                // A removal passes null as the new route.
                _OnRouteUpdate(UpdateType.REMOVE, user, route, null);
            }
        }

        private void gpsUser_OnUserGPSRouteAdded(GPSUser user, GPSRoute route)
        {            
            if (_OnRouteUpdate != null)
            {
                // An added segment is passed as both the old and new route arguments.
                _OnRouteUpdate(UpdateType.ADD, user, route, route);
            }
        }

        /// <summary>
        /// Gets or creates the GPSUser and runs the fix through the geofence conditions. Only a fix
        /// later than the user's last update changes the route history or MostRecentPoint;
        /// out-of-order fixes still reach the fences.
        /// </summary>
        private void AddHistoryEvent(User user, HistoryEventV2 evt)
        {
            GPSUser gpsUser = GetOrCreateGPSUser(user);            
            if (evt is GPSHistoryEventV2)
            {
                GPSHistoryEventV2 gpsEvt = (GPSHistoryEventV2)evt;

                //Evaluate the updated points against our conditions
                geofenceLogicManager.UpdateConditions(gpsEvt);

                PointLatLng latLong = new PointLatLng((double)gpsEvt.lat, (double)gpsEvt.lon);
                TimestampGPSPoint currentPoint = new TimestampGPSPoint(latLong, gpsEvt.timestamp, gpsEvt);

                // The stored point just before this timestamp is the anchor both for the distance
                // filter and for the new segment.
                TimestampGPSPoint previousPoint = gpsUser.RouteHistory.GetPreviousPointFromTimestamp(gpsEvt.timestamp);
                bool isLatest = gpsUser.RouteHistory.IsAfterLastUpdate(gpsEvt.timestamp);

                // The first point for a user has nothing to compare with, so it always passes.
                bool pointPassesFilter = true;
                if (previousPoint != null)
                {
                    pointPassesFilter = !GPSPointFilter.DiscardPoint(previousPoint.Point.Lat, previousPoint.Point.Lng, currentPoint.Point.Lat, currentPoint.Point.Lng, gpsEvt.speed);
                }

                if (isLatest)
                {
                    if (pointPassesFilter)
                    {

                        // With an anchor, a two-point segment from previous to current is added
                        // and sent for road resolving. If Add returns an existing route, that
                        // route is re-requested too, using its start point's event as state.
                        if (previousPoint != null)
                        {

                            List<TimestampGPSPoint> newRoutePoints = new List<TimestampGPSPoint>();
                            newRoutePoints.Add(new TimestampGPSPoint(previousPoint.Point, previousPoint.TimeStamp, gpsEvt));
                            newRoutePoints.Add(new TimestampGPSPoint(latLong, gpsEvt.timestamp, gpsEvt));

                            GPSRoute newRoute = new GPSRoute(newRoutePoints);
                            GPSRoute oldRoute = gpsUser.RouteHistory.Add(newRoute);

                            RouteRequest req = new RouteRequest(newRoute, new RouteCallback(RouteCallback), new GPSUserState(gpsUser, evt));
                            routeRequestManager.RequestRoute(req);
                            if (oldRoute != null)
                            {
                                RouteRequest updatedReq = new RouteRequest(oldRoute, new RouteCallback(RouteCallback), new GPSUserState(gpsUser, (HistoryEventV2)oldRoute.StartPoint.State));
                                routeRequestManager.RequestRoute(updatedReq);
                            }
                        }
                        else
                        {
                            // The first point becomes a one-point route that is not sent for
                            // resolving.
                            List<TimestampGPSPoint> newRoutePoints = new List<TimestampGPSPoint>();                            
                            newRoutePoints.Add(new TimestampGPSPoint(latLong, gpsEvt.timestamp,gpsEvt));

                            GPSRoute newRoute = new GPSRoute(newRoutePoints);
                            gpsUser.RouteHistory.Add(newRoute);
                        }

                        GPSPositionedHistoryEvent newEvent = new GPSPositionedHistoryEvent(gpsEvt.timestamp, gpsEvt, latLong);

                        if (_OnHistoryEventUpdate != null)
                        {
                            _OnHistoryEventUpdate(UpdateType.ADD, gpsUser, newEvent);
                        }

                        // Only accepted points move the user's displayed position.
                        gpsUser.MostRecentPoint = currentPoint;
                    }
                    else
                    {
                        // A filtered point keeps the old position but takes the new timestamp, so
                        // a unit reporting small jitter stays FRESH on the timer without moving on
                        // the map.
                        gpsUser.MostRecentPoint = new TimestampGPSPoint(gpsUser.MostRecentPoint.Point, gpsEvt.timestamp, gpsUser.MostRecentPoint.State);
                    }

                }                             
            }
        }



        /// <summary>
        /// Replaces the requested straight segment with the resolved path. With no route or fewer
        /// than two points, the segment keeps just the request's Start and End. Otherwise the path
        /// is Start, then each resolved point stamped with local DateTime.Now and no state, then
        /// End.
        /// </summary>
        private void RouteCallback(MapRoute route, RouteRequest request)
        {
           
            GPSUserState userState = (GPSUserState)request.State;            
            GPSUser gpsUser = userState.gpsUser;
            GPSRoute oldRoute = request.Route;

            List<TimestampGPSPoint> points = new List<TimestampGPSPoint>();
            if (route == null || route.Points.Count < 2)
            {
                points.Add(request.Start);
                points.Add(request.End);
            }
            else
            {
                //add the appropriate timestamps to the route points
                foreach (PointLatLng point in route.Points)
                {
                    points.Add(new TimestampGPSPoint(point, DateTime.Now, null));
                }
                points.Insert(0, request.Start);
                points.Add(request.End);
            }

            GPSRoute newRoute = new GPSRoute(points);
            // UpdateRoute swaps oldRoute for the new one in the user's history; the GPSUser's
            // modified event then reaches clients as CHANGE.
            gpsUser.RouteHistory.UpdateRoute(newRoute, oldRoute);
        }
        #endregion

        #region IGPSControl Members

        /// <summary>
        /// Set by LoadSettings to the same value as minutesToTrackRoutes.
        /// </summary>
        public double MinutesToTrackRoutes
        {
            get;
            private set;
        }

        /// <summary>
        /// LoadSettings fills this from the settings' allowed map types as a new array.
        /// </summary>
        public MapType[] MapTypes
        {
            get;
            private set;
        }

        public MapType SelectedMapType
        {
            get;
            private set;
        }

        public bool DisplaySelectedUser
        {
            get;
            private set;
        }

        public bool DisplayAvailableUsers
        {
            get;
            private set;
        }

        public bool DisplayUnavailableUsers
        {
            get;
            private set;
        }

        public bool ShowEvents
        {
            get;
            private set;
        }

        public bool ShowRoutes
        {
            get;
            private set;
        }

        public double PlacemarkerRadiusMiles
        {
            get;
            private set;
        }

        /// <summary>
        /// Set by LoadSettings from the settings' access mode.
        /// </summary>
        public AccessMode AccessMode
        {
            get;
            private set;
        }

        #endregion
    }
}
