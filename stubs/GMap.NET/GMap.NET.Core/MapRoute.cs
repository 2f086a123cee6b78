// Stand-in for GMap.NET.Core (not served by NuGet): a named polyline of points.
using System.Collections.Generic;

namespace GMap.NET
{
    public class MapRoute
    {
        public MapRoute(IEnumerable<PointLatLng> points, string name)
        {
            Points = new List<PointLatLng>(points);
            Name = name;
        }

        public List<PointLatLng> Points { get; private set; }

        public string Name { get; set; }
    }
}
