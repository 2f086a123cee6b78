// Stand-in for GMap.NET.Core (not served by NuGet): the map providers by name and database id.
// Their tile servers cannot be reached here, so no provider downloads tiles; the map shows the
// tiles found in the cache and paints the rest as empty tiles.
using GMap.NET.Projections;

namespace GMap.NET.MapProviders
{
    public abstract class GMapProvider
    {
        static readonly MercatorProjection mercator = new MercatorProjection();

        protected GMapProvider(string name, int dbId)
        {
            Name = name;
            DbId = dbId;
        }

        public string Name { get; private set; }

        /// <summary>
        /// The value kept in the tile cache's Type column for this provider's tiles.
        /// </summary>
        public int DbId { get; private set; }

        public MercatorProjection Projection { get { return mercator; } }

        public override string ToString()
        {
            return Name;
        }
    }

    public static class GMapProviders
    {
        public static readonly EmptyProvider EmptyProvider = new EmptyProvider();
    }

    public class EmptyProvider : GMapProvider
    {
        public EmptyProvider() : base("None", 0) { }
    }

    public class GoogleMapProvider : GMapProvider
    {
        public static readonly GoogleMapProvider Instance = new GoogleMapProvider();

        GoogleMapProvider() : base("GoogleMap", 1001) { }

        /// <summary>
        /// The routing server cannot be reached, so there is never a route: returns null, which is
        /// what the callers get when no route is found.
        /// </summary>
        public MapRoute GetRoute(PointLatLng start, PointLatLng end, bool avoidHighways, bool walkingMode, int zoom)
        {
            return null;
        }
    }

    public class GoogleSatelliteMapProvider : GMapProvider
    {
        public static readonly GoogleSatelliteMapProvider Instance = new GoogleSatelliteMapProvider();

        GoogleSatelliteMapProvider() : base("GoogleSatelliteMap", 1002) { }
    }

    public class GoogleHybridMapProvider : GMapProvider
    {
        public static readonly GoogleHybridMapProvider Instance = new GoogleHybridMapProvider();

        GoogleHybridMapProvider() : base("GoogleHybridMap", 1003) { }
    }

    public class GoogleTerrainMapProvider : GMapProvider
    {
        public static readonly GoogleTerrainMapProvider Instance = new GoogleTerrainMapProvider();

        GoogleTerrainMapProvider() : base("GoogleTerrainMap", 1004) { }
    }

    public class BingMapProvider : GMapProvider
    {
        public static readonly BingMapProvider Instance = new BingMapProvider();

        BingMapProvider() : base("BingMap", 1011) { }
    }

    public class BingSatelliteMapProvider : GMapProvider
    {
        public static readonly BingSatelliteMapProvider Instance = new BingSatelliteMapProvider();

        BingSatelliteMapProvider() : base("BingSatelliteMap", 1012) { }
    }

    public class BingHybridMapProvider : GMapProvider
    {
        public static readonly BingHybridMapProvider Instance = new BingHybridMapProvider();

        BingHybridMapProvider() : base("BingHybridMap", 1013) { }
    }

    public class OpenStreetMapProvider : GMapProvider
    {
        public static readonly OpenStreetMapProvider Instance = new OpenStreetMapProvider();

        OpenStreetMapProvider() : base("OpenStreetMap", 1021) { }
    }

    public class YahooMapProvider : GMapProvider
    {
        public static readonly YahooMapProvider Instance = new YahooMapProvider();

        YahooMapProvider() : base("YahooMap", 1031) { }
    }

    public class YahooSatelliteMapProvider : GMapProvider
    {
        public static readonly YahooSatelliteMapProvider Instance = new YahooSatelliteMapProvider();

        YahooSatelliteMapProvider() : base("YahooSatelliteMap", 1032) { }
    }

    public class YahooHybridMapProvider : GMapProvider
    {
        public static readonly YahooHybridMapProvider Instance = new YahooHybridMapProvider();

        YahooHybridMapProvider() : base("YahooHybridMap", 1033) { }
    }
}
