/*
 * Holds the map settings: allowed and selected map types, view presets, image overlays, geofences
 * split into plain and route fences, user icons, a visibility bit set and route and GPS timing
 * values. Most list mutators never edit an array in place; they build a List, change it and store
 * a new array. Most setters and mutators then call fireChange, which raises
 * OnGPSFileSettingsChanged. DispatchFileSettings.LoadSettings calls ClearDefaults before the file
 * is read and UpdateOldData after it. The public fields at the end back the properties, and
 * writing them directly skips both the checks and the event.
 */
using System;
using GMap.NET;
using GMap.NET.MapProviders;
using System.Collections.Generic;

namespace SelvoRix {
    [Serializable]
    public class GPSFileSettings {
        public event GPSFileSettingsChanged OnGPSFileSettingsChanged;
        /// <summary>
        /// Chains to the full constructor with four empty arrays, so it ends with the three map
        /// types from InitializeToDefault. It then assigns Google_Map through the SelectedMapType
        /// property, which calls fireChange; during construction no handler can be attached yet.
        /// </summary>
        public GPSFileSettings()
            : this(new GPSViewPreset[] { }, new MapType[] { }, new GeoFenceData[] { }, new ImageOverlayData[] { }) {
            SelectedMapType = MapType.Google_Map;
        }
        /// <summary>
        /// Used only by the GeoFenceData setter, so only that setter's rebuild of the two fence
        /// arrays runs under this lock.
        /// </summary>
        private readonly object geofenceLock = new object();
        public SubscriberRangeSettings[] LicenseSubscribers = new SubscriberRangeSettings[0];
        public double GPSErrorThresholdFeet = 40;
        /// <summary>
        /// Backing field of GPSUpdateFrequencySeconds; a direct write skips the NaN, infinity and
        /// negative checks in that setter.
        /// </summary>
        public double gpsUpdateFrequencySecs = 30;
        /// <summary>
        /// Each non-null argument is copied into a fresh array, so later changes to the caller's
        /// collections do not reach these settings; a null argument leaves that list empty.
        /// </summary>
        public GPSFileSettings(IEnumerable<GPSViewPreset> presets,IEnumerable<MapType> allowedMapTypes,GeoFenceData[] geofences,ImageOverlayData[] imageOverlay) {
            this.RequestRoutes = true;
            this.ShowRoutes = true;
            this.ShowEvents = true;
            this.gpsUserIcons = new GPSUserIcon[] { };
            this.allowedMapTypes = new MapType[] { };
            this.SpeedUnits = DistanceUnit.Mile;

            this.userVisibility = UserVisibility.SHOW_SELECTED | UserVisibility.SHOW_AVAILABLE | UserVisibility.SHOW_UNAVAILABLE;

            // selectedMapType is set only when a map type list is given; the default constructor
            // sets it again through the property.
            if (allowedMapTypes != null) {
                var mtyps = new List<MapType>(allowedMapTypes);
                this.allowedMapTypes = mtyps.ToArray();
                this.selectedMapType = MapType.Google_Map;
            }

            this.presets = new GPSViewPreset[] { };
            if (presets != null) {
                var presetList = new List<GPSViewPreset>(presets);
                this.presets = presetList.ToArray();
            }

            this.imageOverlay = new ImageOverlayData[] { };

            if (imageOverlay != null) {
                var listOv = new List<ImageOverlayData>(imageOverlay);
                this.imageOverlay = listOv.ToArray();
            }

            // Starts empty so that the GeoFenceData setter finds no earlier global fence. If
            // geofences is null, both fence arrays stay empty until something assigns them.
            this.geofences = new GeoFenceData[] { };
            this.geoFenceRoutes = new GeoFenceRouteData[] { };
            if (geofences != null) {
                // Goes through the setter, which splits route fences into geoFenceRoutes and
                // rejects a global fence.
                this.GeoFenceData = new List<GeoFenceData>(geofences);
            }
            // Creates a new GlobalGeoFenceData on every construction, separate from the geofences
            // array.
            this.globalFence = new GlobalGeoFenceData();

            this.AccessMode = GMap.NET.AccessMode.ServerAndCache;
            this.minutesToTrackRoutes = 30;
            // Replaces allowedMapTypes with Google_Map, Bing_Hybrid and Bing_Satellite, so the
            // allowedMapTypes argument copied above does not survive construction.
            this.InitializeToDefault();
        }
        /// <summary>
        /// Goes through SetAllowedMapTypes, so the three types are stored as a new array and
        /// fireChange is raised.
        /// </summary>
        public void InitializeToDefault() {
            List<MapType> mtyps = new List<MapType>();
            mtyps.Add(MapType.Google_Map);
            mtyps.Add(MapType.Bing_Hybrid);
            mtyps.Add(MapType.Bing_Satellite);
            var typs = mtyps.ToArray();

            this.SetAllowedMapTypes(typs);
        }
        /// <summary>
        /// Empties allowed map types, overlays, plain geofences and presets; geoFenceRoutes,
        /// gpsUserIcons and globalFence are left as they are.
        /// </summary>
        public void ClearDefaults() {
            this.allowedMapTypes = new MapType[] { };
            this.imageOverlay = new ImageOverlayData[] { };
            this.geofences = new GeoFenceData[] { };
            this.presets = new GPSViewPreset[] { };
        }
        /// <summary>
        /// Rewrites old map types and drops terrain. For example, [Google_Map, Google_Satellite,
        /// Google_Terrain, Google_Hybrid] becomes [Google_Map, Bing_Satellite, Bing_Hybrid]. The
        /// replacement is written into the existing array first, and the new array is built from
        /// what is kept.
        /// </summary>
        public void UpdateOldData() {
            List<MapType> list = new List<MapType>();
            for (int i = 0; i < this.allowedMapTypes.Length; i++) {
                var ae = this.allowedMapTypes[i];
                if (ae == MapType.Google_Satellite) {
                    this.allowedMapTypes[i] = MapType.Bing_Satellite;
                } else if (ae == MapType.Google_Hybrid) {
                    this.allowedMapTypes[i] = MapType.Bing_Hybrid;

                }
                // Re-reads the entry after a possible replacement, so the terrain test and the
                // list add see the upgraded type.
                ae = this.allowedMapTypes[i];
                if (ae != MapType.Google_Terrain) {
                    list.Add(ae);
                }
            }
            this.allowedMapTypes = list.ToArray();
        }

        public double GPSUpdateFrequencySeconds {
            get {
                return this.gpsUpdateFrequencySecs;
            }
            set {
                // NaN is checked on its own because NaN < 0 is false and would pass the negative
                // test. Zero is accepted.
                if (double.IsNaN(value)) {
                    throw new ArgumentException("GPSUpdateFrequency cannot be NAN");
                }

                if (double.IsInfinity(value)) {
                    throw new ArgumentException("GPSUpdateFrequency cannot be infinite");
                }
                if (value < 0) {
                    throw new ArgumentException("GPSUpdateFrequency cannot be negative.");
                }
                this.gpsUpdateFrequencySecs = value;
            }
        }

        /// <summary>
        /// Returns the GMap.NET folder under the user's local application data, for example
        /// ...\AppData\Local\GMap.NET on Windows; the folder is only named here, not created.
        /// </summary>
        public string getLocalDBPath() {
            string AppLocation = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            AppLocation = System.IO.Path.Combine(AppLocation, "GMap.NET");
            return AppLocation;
        }

        public double MinutesToTrackRoutes {
            get { return this.minutesToTrackRoutes; }
            set {
                // Negative infinity stops at this check with the "negative" message. NaN gets past
                // it, since NaN < 0 is false, and is caught next.
                if (value < 0) {
                    throw new ArgumentException("MinutesToTrackRoutes cannot be negative.");
                }
                if (double.IsNaN(value)) {
                    throw new ArgumentException("MinutesToTrackRoutes  to track cannot be NaN");
                }
                if (double.IsInfinity(value)) {
                    throw new ArgumentException("MinutesToTrackRoutes to track routes cannot be infinite.");
                }
                this.minutesToTrackRoutes = value;
            }
        }
        public AccessMode AccessMode {
            get {
                return this.accessMode;
            }
            set {
                this.accessMode = value;
            }
        }
        public GMapCacheStats CacheStats {
            get {
                // Plain getter and setter; neither raises the change event.
                return this.cacheStats; ;
            }
            set {
                this.cacheStats = value;
            }
        }
        /// <summary>
        /// True only when every bit of value is also set in userVisibility. With userVisibility =
        /// SHOW_SELECTED | SHOW_AVAILABLE, SHOW_AVAILABLE gives true and SHOW_UNAVAILABLE gives
        /// false.
        /// </summary>
        private bool isFlagFlipped(UserVisibility value){
            UserVisibility val = this.userVisibility & value;
            return val == value;
        }
        public bool DisplaySelectedUser {
            get { 
                return this.isFlagFlipped(UserVisibility.SHOW_SELECTED);
            }
        }
        public bool DisplayAvailableUsers {
            get { 
                return this.isFlagFlipped(UserVisibility.SHOW_AVAILABLE);
            }
        }
        public bool DisplayUnavailableUsers {
            get {
                return this.isFlagFlipped(UserVisibility.SHOW_UNAVAILABLE);
            }
        }
        /// <summary>
        /// Replaces the whole bit set and raises the change event; the Display... properties read
        /// it back flag by flag.
        /// </summary>
        public UserVisibility UserVisibility {
            get {
                return this.userVisibility;
            }
            set { 
                this.userVisibility = value;
                fireChange();
            }
        }
        /// <summary>
        /// Raised by the setters below, and by the console once its settings dialog is closed.
        /// </summary>
        public void fireChange() {
            // With no handler attached, nothing happens. Otherwise every handler runs at once on
            // the calling thread, before the setter that called fireChange returns.
            if (this.OnGPSFileSettingsChanged != null) {
                this.OnGPSFileSettingsChanged();
            }
        }
        /// <summary>
        /// When request is true, asks GoogleMapProvider for a route between the two points.
        /// Otherwise it builds a straight two-point MapRoute with an empty name, so no provider
        /// call is made.
        /// </summary>
        private MapRoute requestRoute(PointLatLng p1, PointLatLng p2, bool request) {
            MapRoute route;
            if (request) {
                route = GMap.NET.MapProviders.GoogleMapProvider.Instance.GetRoute(p1, p2, false, false, 100);
            } else {
                route = new MapRoute(new PointLatLng[] { p1, p2 }, "");
            }
            return route;
        }
        public void SetAllowedMapTypes(IEnumerable<MapType> allowedMapTypes) {
            // Copies the sequence, so later changes to the caller's collection have no effect; a
            // null argument throws from the List constructor.
            var types = new List<MapType>(allowedMapTypes);
            this.allowedMapTypes = types.ToArray();
            fireChange();
        }
        /// <summary>
        /// Appends without checking for duplicates, so adding a type already present stores it
        /// twice.
        /// </summary>
        private void AddAllowedMapType(MapType type) {
            List<MapType> list = new List<MapType>(this.allowedMapTypes);
            list.Add(type);
            this.allowedMapTypes = list.ToArray();
            fireChange();
        }
        public void SetGPSUserIcons(IEnumerable<GPSUserIcon> icons) {
            if (icons == null) {
                throw new ArgumentNullException("Icons cannot be null.");
            }
            // Copies the icons into a new array and raises the change event. The null check above
            // gives a clearer exception than the List constructor would.
            List<GPSUserIcon> list = new List<GPSUserIcon>(icons);
            this.gpsUserIcons = list.ToArray();
            fireChange();
        }
        public void AddGPSUserIcon(GPSUserIcon icon) {
            if (icon == null) {
                throw new ArgumentNullException("User icon cannot be null.");
            }

            // Copies the current icons under a lock on the current array, then stores a new array
            // with the icon appended. Unlike SetGPSUserIcons, it raises no change event.
            List<GPSUserIcon> list = new List<GPSUserIcon>();
            lock (this.gpsUserIcons) {
                list.AddRange(this.gpsUserIcons);
            }
            

            list.Add(icon);
            this.gpsUserIcons = list.ToArray();

        }
        public bool RemoveGPSUserIcon(GPSUserIcon icon) {
            // Removes only the first match found by the icon's Equals, and replaces the array only
            // when something was removed. No change event is raised.
            var copy = this.GPSUserIconsCopy;
            bool ret = copy.Remove(icon);
            if (ret) {
                this.gpsUserIcons = copy.ToArray();
            }
            return ret;
        }
        public List<GPSUserIcon> GPSUserIconsCopy {
            get {
                // A new list is returned on each call, so adding to it or removing from it does
                // not change the stored icons.
                List<GPSUserIcon> copy = new List<GPSUserIcon>();
                lock (this.gpsUserIcons) {
                    copy.AddRange(this.gpsUserIcons);
                }               
                return copy;
            }
        }
        public List<MapType> AllowedMapTypesCopy {
            get {
                // Copy of the allowed types. Callers change the stored types through
                // SetAllowedMapTypes, not through this list.
                List<MapType> copy = new List<MapType>();
                lock (this.allowedMapTypes) { 
                    copy.AddRange(this.allowedMapTypes);                
                }
                return copy;
            }
        }
        public MapType SelectedMapType {
            get {
                return this.selectedMapType;
            }
            // Stores any MapType and raises the change event; the value is not checked against
            // allowedMapTypes.
            set {
                this.selectedMapType = value;
                fireChange();
            }
        }
        public List<GPSViewPreset> PresetsCopy {
            get {
                List<GPSViewPreset> copy = new List<GPSViewPreset>();
                lock (this.presets) {
                    copy.AddRange(this.presets);
                }
                return copy;
            }
        }
        public void AddImageOverlay(ImageOverlayData data) {
            if (data == null) {
                throw new ArgumentNullException("Overlay cannot be null.");
            }
            // Appends a copy of the current overlays into a new array and fires the change event;
            // the same overlay can be added twice.
            List<ImageOverlayData> list = new List<ImageOverlayData>(imageOverlay);
            list.Add(data);
            this.imageOverlay = list.ToArray();
            fireChange();
        }
        public bool RemoveImageOverlay(ImageOverlayData data) {
            // A null overlay returns false with no event. Otherwise fireChange runs even when
            // nothing was removed.
            if (data == null) { return false; }
            List<ImageOverlayData> list = new List<ImageOverlayData>(imageOverlay);
            bool ret = list.Remove(data);
            if (ret) {
                this.imageOverlay = list.ToArray();
            }
            fireChange();
            return ret;
        }
        /// <summary>
        /// Allows the addition of GeoFences, not GlobalGeoFence.
        /// </summary>
        /// <param name="data"></param>
        public void AddGeofence(GeoFenceData data) {
            // Rejects null and any GlobalGeoFenceData, so the global fence is held only in
            // globalFence and never in the two arrays.
            if (data == null) throw new ArgumentNullException("Fence data cannot be null.");
            if (GPSFileSettings.isGlobalFence(data)) {
                throw new ArgumentException("Cannot add GlobalGeofence.");
            }
            // Route fences go to geoFenceRoutes and all others to geofences. The GeoFenceData
            // getter joins the two lists again, plain fences first.
            if (data is GeoFenceRouteData) {
                List<GeoFenceRouteData> lRoute = new List<GeoFenceRouteData>(geoFenceRoutes);
                lRoute.Add((GeoFenceRouteData)data);
                this.geoFenceRoutes = lRoute.ToArray();
                fireChange();
            } else {
                List<GeoFenceData> l = new List<GeoFenceData>(geofences);
                l.Add(data);
                this.geofences = l.ToArray();
                fireChange();
            }
            
        }

        /// <summary>
        /// Allows the removal of GeoFences, not GlobalGeoFence.
        /// </summary>
        /// <param name="data"></param>
        public bool RemoveGeofence(GeoFenceData data) {
            // A null argument passes both type tests and reaches the plain-fence branch, where
            // Remove(null) usually returns false. Either branch fires the change event whether or
            // not a fence was removed.
            if (GPSFileSettings.isGlobalFence(data)) {
                throw new ArgumentException("Cannot remove GlobalGeofence.");
            }
            if (data is GeoFenceRouteData) {
                List<GeoFenceRouteData> lRoute = new List<GeoFenceRouteData>(geoFenceRoutes);
                var ret = lRoute.Remove((GeoFenceRouteData)data);
                if (ret) {
                    this.geoFenceRoutes = lRoute.ToArray();
                }
                fireChange();
                return ret;
            } else {
                List<GeoFenceData> l = new List<GeoFenceData>(geofences);
                var ret = l.Remove(data);
                if (ret) {
                    this.geofences = l.ToArray();
                }
                fireChange();
                return ret;
            }
        }
        public void AddPreset(GPSViewPreset preset) {
            if (preset == null) {
                throw new ArgumentNullException("Preset cannot be null.");
            }
            var list = new List<GPSViewPreset>(presets);
            list.Add(preset);
            this.presets = list.ToArray();
            fireChange();
        }
        /// <summary>
        /// An index equal to the preset count appends the preset. A negative index, or one above
        /// the count, throws ArgumentOutOfRangeException from List.Insert before anything is
        /// stored.
        /// </summary>
        public void InsertPreset(int index, GPSViewPreset preset) {
            if (preset == null) {
                throw new ArgumentNullException("Preset cannot be null.");
            }
            var list = new List<GPSViewPreset>(presets);
            list.Insert(index, preset);

            this.presets = list.ToArray();
            fireChange();
        }
        public bool RemovePreset(GPSViewPreset preset) {
            // List.Remove uses GPSViewPreset.Equals, which compares names only, so the first
            // preset with the same ViewName is removed even if its position or zoom differ.
            var list = new List<GPSViewPreset>(presets);
            var ret = list.Remove(preset);
            if (ret) {
                this.presets = list.ToArray();
            }
            fireChange();
            return ret;
        }
        public static bool isGlobalFence(GeoFenceData data) {
            // A type test, so any subclass of GlobalGeoFenceData also counts as global; null gives
            // false.
            return (data is GlobalGeoFenceData);
        }
        public GlobalGeoFenceData GlobalFence {
            get {
                return this.globalFence;
            }
            // Plain assignment with no null check and no change event.
            set {
                this.globalFence = value;
            }
        }
        public List<GeoFenceData> GeoFenceData {
            get {
                // Builds a new list on each call: plain fences first, then route fences. The
                // global fence is not included.
                List<GeoFenceData> list = new List<GeoFenceData>();
                list.AddRange(geofences);
                list.AddRange(geoFenceRoutes);
                return list;
            }
            set {
                // Every item is checked before anything changes, so one global fence rejects the
                // whole assignment and leaves both arrays as they were. A null value throws
                // NullReferenceException here.
                foreach (GeoFenceData data in value) {
                    if (GPSFileSettings.isGlobalFence(data)) {
                        throw new ArgumentException("Cannot assign global fence.");
                    }
                }
                lock (geofenceLock) {
                    GeoFenceData cpy = null;
                    if (this.geofences != null) {
                        foreach (GeoFenceData v in this.geofences) {
                            if (GPSFileSettings.isGlobalFence(v)) {
                                cpy = v;
                                break;
                            }
                        }
                    }
                    // Splits by type. For example, [A, R1, B] with R1 a route fence stores
                    // geofences = [A, B] and geoFenceRoutes = [R1].
                    var gFenceList = new List<GeoFenceData>();
                    var routeList = new List<GeoFenceRouteData>();
                    foreach (GeoFenceData z in value) {
                        if (z is GeoFenceRouteData) {
                            routeList.Add((GeoFenceRouteData)z);
                        } else {
                            gFenceList.Add(z);
                        }
                    }
                    
                    // The global fence stays in globalFence alone, as AddGeofence keeps it, so the
                    // getter's list can be assigned back.
                    this.geofences = gFenceList.ToArray();
                    this.geoFenceRoutes = routeList.ToArray();
                }
                // Raised after the lock is released, so handlers do not run while it is held.
                fireChange();
            }
        }
        public List<ImageOverlayData> ImageOverlayData {
            get {
                // Both the getter and the setter copy, so neither side shares the stored array; a
                // null value in the setter throws from the List constructor.
                return new List<ImageOverlayData>(this.imageOverlay);
            }
            set {
                this.imageOverlay = new List<ImageOverlayData>(value).ToArray();
                fireChange();
            }
        }

        
        /// <summary>
        /// Public fields behind the properties above; writing them directly bypasses the property
        /// checks and fireChange.
        /// </summary>
        public UserVisibility userVisibility;
        public GlobalGeoFenceData globalFence;
        public GeoFenceData[] geofences;
        public GeoFenceRouteData[] geoFenceRoutes;
        public ImageOverlayData[] imageOverlay;
        public GPSViewPreset[] presets;


        /// <summary>
        /// Mutators replace this array rather than editing it, except UpdateOldData, which writes
        /// upgraded types into it before storing a new one.
        /// </summary>
        public MapType[] allowedMapTypes;
        public MapType selectedMapType;
        public bool shouldRequestRoutes;
        public bool showEvents;
        public bool showPlacemarkers;
        public bool showRoutes;
        public AccessMode accessMode;
        public double minutesToTrackRoutes;
        public GPSUserIcon[] gpsUserIcons;
        public GMapCacheStats cacheStats;
        public DistanceUnit SpeedUnits;

        /// <summary>
        /// Of the four flag properties here, only this setter raises the change event; ShowEvents,
        /// AllowPlacemarkers and ShowRoutes store the value silently.
        /// </summary>
        public bool RequestRoutes {
            get { return shouldRequestRoutes; }
            set { 
                shouldRequestRoutes = value;
                fireChange();

            }
        }
        public bool ShowEvents {
            get { return showEvents; }
            set { showEvents = value; }
        }
        public bool AllowPlacemarkers {
            get { return showPlacemarkers; }
            set { showPlacemarkers = value; }
        }
        public bool ShowRoutes {
            get { return showRoutes; }
            set { showRoutes = value; }
        }
    }

    [Serializable]
    public class SubscriberRangeSettings {
        public UInt32 Min = 0;
        public UInt32 Max = 0;

        public SubscriberRangeSettings() { }
        public SubscriberRangeSettings(UInt32 min, uint max) {
            this.Min = min;
            this.Max = max;
        }
    }

    [Serializable]
    public class GPSViewPreset : ViewItem {
        public string presetName;
        public double lat;
        public double lon;
        public double zoom;

        public GPSViewPreset() : this("", 0, 0, 0) { }
        /// <summary>
        /// Copies all four fields from cpy; a null cpy throws NullReferenceException.
        /// </summary>
        public GPSViewPreset(GPSViewPreset cpy) : this(cpy.presetName,cpy.lat,cpy.lon,cpy.zoom) { }
        public GPSViewPreset(string presetName, double lat, double lon, double zoom){
            this.presetName = presetName;
            this.lat = lat;
            this.lon = lon;
            this.zoom = zoom;
        }

        #region ViewItem Members

        public string ViewName {
            get {
                return this.presetName;
            }
            set {
                this.presetName = value;
            }
        }

        public double Lat {
            get {
                return this.lat;
            }
            set {
                this.lat = value;
            }
        }

        public double Lng {
            get {
                return this.lon;
            }
            set {
                this.lon = value;
            }
        }

        public bool UseZoom {
            get {
                return true;
            }
        }

        public double Zoom {
            get {
                return this.zoom;
            }
            set {
                this.zoom = value;
            }
        }

        /// <summary>
        /// Two presets are equal when their names match, whatever their coordinates or zoom.
        /// RemovePreset relies on this match.
        /// </summary>
        public override bool Equals(object obj) {
            GPSViewPreset other = obj as GPSViewPreset;
            if (other != null) {
                return this.ViewName == other.ViewName;
            } else return false;
        }
        public override string ToString() {
            return this.ViewName;
        }
        #endregion
    }

    [Serializable]
    public class PlacemarkerData : ViewItem, ICloneable {
        public PlacemarkerData() {
            this.opacity = 1;
            this.lat = 0;
            this.lng = 0;
            this.name = "";
            // A new marker starts at 0,0 with full opacity, an empty name, a 0.1 km radius and the
            // RED bubble.
            this.radiusKm = 0.1;
            this.imageEnum = MapBubble.RED;
        }
        public PlacemarkerData(PlacemarkerData data) {
            this.opacity = data.opacity;
            this.lat = data.lat;
            this.lng = data.lng;
            this.name = data.name;
            this.radiusKm = data.RadiusKm;
            this.imageEnum = data.imageEnum;
        }
        public MapBubble imageEnum;
        public double lat;
        public double lng;
        public string name;
        public float opacity;
        public double radiusKm;

        public MapBubble MapBubble {
            get {
                return this.imageEnum;
            }
        }
        public double RadiusKm {
            get {
                return this.radiusKm;
            }
        }
        public float Opacity {
            get {
                return this.opacity;
            }
        }

        #region ViewItem Members

        /// <summary>
        /// Fixed to false, so the Zoom value of 0 below is not meant to be applied.
        /// </summary>
        public bool UseZoom {
            get { return false; }
        }

        public double Zoom {
            get { return 0; }
        }

        public double Lat {
            get {
                return this.lat;
            }
        }

        public double Lng {
            get {
                return this.lng;
            }
        }

        #endregion

        #region ViewItem Members

        public string ViewName {
            get { return this.name; }
        }

        #endregion
        public override bool Equals(object obj) {
            PlacemarkerData pP = obj as PlacemarkerData;
            if (pP != null) {
                // Markers with the same non-empty name are equal. When both names are empty or
                // both null, lat, lng and image are compared instead. For example, two unnamed RED
                // markers at 1,2 are equal, while "" and null names compare unequal.
                if (this.ViewName == pP.ViewName && string.IsNullOrEmpty(this.ViewName)) {
                    return this.lat == pP.lat && this.lng == pP.lng && this.imageEnum == pP.imageEnum;
                } else return this.ViewName == pP.ViewName;
            } else return false;
        }

        #region ICloneable Members

        /// <summary>
        /// Builds the clone with the copy constructor, so it gets every field of this marker and
        /// compares equal to it.
        /// </summary>
        public object Clone() {
            PlacemarkerData dat = new PlacemarkerData(this);
            return dat;
        }

        #endregion
    }
}
