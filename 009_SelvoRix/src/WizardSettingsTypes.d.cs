/*
 * Helpers for map types. They classify satellite imagery, filter which MapType values are offered,
 * and map each value to its GMap.NET provider singleton. GetSupportedMapTypes builds its list
 * through IsSupported, so changing the excluded set there also changes the list that is offered.
 */
using System;
using System.Collections.Generic;
using GMap.NET;
using System.Linq;
using GMap.NET.MapProviders;

namespace SelvoRix
{
    public static class MapTypeUtil
    {
        /// <summary>
        /// Hybrid maps count as satellite. Every other value, including Google_Terrain and the
        /// plain road maps, returns false.
        /// </summary>
        public static bool IsSatelliteMap(MapType mapType)
        {
            switch(mapType)
            {
                case MapType.Google_Satellite:
                case MapType.Google_Hybrid:
                case MapType.Yahoo_Satellite:
                case MapType.Yahoo_Hybrid:
                case MapType.Bing_Satellite:
                case MapType.Bing_Hybrid:
                    return true;
                default:
                    return false;
            }
        }


        /// <summary>
        /// Returns the array of MapType that are supported by the current release SelvoRix build.
        /// No later inspection of the MapType array is necessary to ensure that all items in the array
        /// are supported.</summary>
        public static MapType[] GetSupportedMapTypes()
        {
            List<MapType> alist = new List<MapType>();

            // Enum.GetValues returns values in order of their underlying numbers, so the result
            // keeps the enum's order, minus the excluded values.
            foreach(MapType val in Enum.GetValues(typeof(MapType)))
            {
                if(IsSupported(val))
                    alist.Add(val);
            }

            return alist.ToArray();
        }

        /// <summary>
        /// Excludes only Google_Satellite, Google_Hybrid and Google_Terrain; every other value
        /// counts as supported.
        /// </summary>
        public static bool IsSupported(MapType type)
        {
            if (type == MapType.Google_Satellite)
                return false;
            if (type == MapType.Google_Hybrid)
                return false;
            if (type == MapType.Google_Terrain)
                return false;
            return true;
        }

        public static GMapProvider GetMapProviderFor(MapType mapType)
        {
            // Each case returns the provider's shared Instance rather than a new object. A value
            // with no case throws ArgumentException, so each new MapType member needs a case here.
            switch (mapType)
            {
                case MapType.Google_Satellite: return GMap.NET.MapProviders.GoogleSatelliteMapProvider.Instance;
                case MapType.Google_Map: return GMap.NET.MapProviders.GoogleMapProvider.Instance;
                case MapType.Google_Hybrid: return GMap.NET.MapProviders.GoogleHybridMapProvider.Instance;
                case MapType.Google_Terrain: return GMap.NET.MapProviders.GoogleTerrainMapProvider.Instance;

                case MapType.Yahoo_Satellite: return GMap.NET.MapProviders.YahooSatelliteMapProvider.Instance;
                case MapType.Yahoo_Map: return GMap.NET.MapProviders.YahooMapProvider.Instance;
                case MapType.Yahoo_Hybrid: return GMap.NET.MapProviders.YahooHybridMapProvider.Instance;

                case MapType.Bing_Satellite: return GMap.NET.MapProviders.BingSatelliteMapProvider.Instance;
                case MapType.Bing_Map: return GMap.NET.MapProviders.BingMapProvider.Instance;
                case MapType.Bing_Hybrid: return GMap.NET.MapProviders.BingHybridMapProvider.Instance;

                case MapType.OpenStreet_Map: return GMap.NET.MapProviders.OpenStreetMapProvider.Instance;

                default: throw new ArgumentException("Unrecognized MapType.");
            }
        }
    }
}
