// Stand-in for GMap.NET.Core (not served by NuGet): the spherical Mercator projection of
// 256-pixel tiles, where zoom z spans 256 * 2^z pixels, plus great-circle distance on the
// WGS84 equatorial radius.
using System;

namespace GMap.NET.Projections
{
    public class MercatorProjection
    {
        const double MinLatitude = -85.05112878;
        const double MaxLatitude = 85.05112878;

        public GSize TileSize { get { return new GSize(256, 256); } }

        /// <summary>
        /// The Earth's equatorial radius in metres.
        /// </summary>
        public double Axis { get { return 6378137; } }

        long MapSize(int zoom)
        {
            return TileSize.Width << zoom;
        }

        static double Clip(double n, double min, double max)
        {
            return Math.Min(Math.Max(n, min), max);
        }

        public GPoint FromLatLngToPixel(PointLatLng p, int zoom)
        {
            double lat = Clip(p.Lat, MinLatitude, MaxLatitude);
            double lng = Clip(p.Lng, -180, 180);
            double x = (lng + 180) / 360;
            double sinLat = Math.Sin(lat * Math.PI / 180);
            double y = 0.5 - Math.Log((1 + sinLat) / (1 - sinLat)) / (4 * Math.PI);
            long size = MapSize(zoom);
            return new GPoint((long)Clip(x * size + 0.5, 0, size - 1), (long)Clip(y * size + 0.5, 0, size - 1));
        }

        public PointLatLng FromPixelToLatLng(GPoint p, int zoom)
        {
            double size = MapSize(zoom);
            double x = Clip(p.X, 0, size - 1) / size - 0.5;
            double y = 0.5 - Clip(p.Y, 0, size - 1) / size;
            double lat = 90 - 360 * Math.Atan(Math.Exp(-y * 2 * Math.PI)) / Math.PI;
            return new PointLatLng(lat, 360 * x);
        }

        public PointLatLng FromPixelToLatLng(long x, long y, int zoom)
        {
            return FromPixelToLatLng(new GPoint(x, y), zoom);
        }

        /// <summary>
        /// The top-left pixel of a tile: tile (2,3) starts at pixel (512,768).
        /// </summary>
        public GPoint FromTileXYToPixel(GPoint tile)
        {
            return new GPoint(tile.X * TileSize.Width, tile.Y * TileSize.Height);
        }

        /// <summary>
        /// Number of tiles across (and down) the world at a zoom level.
        /// </summary>
        public long GetTileMatrixSize(int zoom)
        {
            return 1L << zoom;
        }

        /// <summary>
        /// Metres on the ground per pixel at a latitude and zoom level.
        /// </summary>
        public double GetGroundResolution(int zoom, double latitude)
        {
            return Math.Cos(latitude * Math.PI / 180) * 2 * Math.PI * Axis / MapSize(zoom);
        }

        /// <summary>
        /// Great-circle (haversine) distance between two points, in kilometres.
        /// </summary>
        public double GetDistance(PointLatLng p1, PointLatLng p2)
        {
            double lat1 = p1.Lat * Math.PI / 180;
            double lat2 = p2.Lat * Math.PI / 180;
            double dLat = lat2 - lat1;
            double dLng = (p2.Lng - p1.Lng) * Math.PI / 180;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
                + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            double c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            return Axis / 1000 * c;
        }
    }
}
