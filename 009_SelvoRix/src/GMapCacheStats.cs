using System;
using GMap.NET;

namespace SelvoRix
{
    /// <summary>
    /// The attribute sits above the doc comment; it still applies to the class.
    /// </summary>
    [Serializable]
    /// <summary>
    /// Model for storing cache stats.
    /// </summary>
    public class GMapCacheStats
    {
        /// <summary>
        /// The type of maps that have been cached.
        /// </summary>
        public MapType[] mapTypes;

        /// <summary>
        /// The minimum zoom level cached.
        /// </summary>
        public double minZoom;

        /// <summary>
        /// The maximum zoom level cached.
        /// </summary>
        public double maxZoom;

        /// <summary>
        /// The area that has been cached.
        /// </summary>
        public TurboRectLatLng viewport;

        /// <summary>
        /// The types of maps that have been cached.
        /// </summary>
        public MapType[] MapTypes 
        {
            // Returns the stored array itself rather than a copy, so changes to its items show
            // through.
            get{ return mapTypes;}
            private set{mapTypes = value;}
        }

        /// <summary>
        /// The minimum zoom level cached.
        /// </summary>
        public double MinZoom 
        {
            get{ return minZoom;}
            private set{minZoom = value;}
        }

        /// <summary>
        /// The maximum zoom level cached.
        /// </summary>
        public double MaxZoom 
        {
            get{ return maxZoom;}
            private set{maxZoom = value;}
        }

        /// <summary>
        /// The area that has been cached.
        /// </summary>
        public TurboRectLatLng Viewport 
        {
            get{ return viewport;}
            private set{viewport = value;}
        }

        /// <summary>
        /// Creates a new GMapCacheStats with the given stats.
        /// </summary>
        /// <param name="types">The types of maps cached.</param>
        /// <param name="minZoom">The minimum zoom level cached.</param>
        /// <param name="maxZoom">The maximum zoom level cached.</param>
        /// <param name="viewport">The area that has been cached.</param>
        public GMapCacheStats(MapType[] types, double minZoom, double maxZoom, TurboRectLatLng viewport)
        {
            // Values are stored as given; nothing checks that minZoom is not above maxZoom or that
            // types and viewport are non-null.
            this.MapTypes = types;
            this.MinZoom = minZoom;
            this.MaxZoom = maxZoom;
            this.Viewport = viewport;
        }
    }
}
