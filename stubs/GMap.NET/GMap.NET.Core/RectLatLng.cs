// Stand-in for GMap.NET.Core (not served by NuGet): a lat/lng rectangle held as its top-left
// corner (Lat = top, Lng = left) plus its width in longitude and its height in latitude.
using System;

namespace GMap.NET
{
    [Serializable]
    public struct RectLatLng
    {
        public RectLatLng(double lat, double lng, double widthLng, double heightLat)
        {
            Lat = lat;
            Lng = lng;
            WidthLng = widthLng;
            HeightLat = heightLat;
        }

        public static RectLatLng FromLTRB(double leftLng, double topLat, double rightLng, double bottomLat)
        {
            return new RectLatLng(topLat, leftLng, rightLng - leftLng, topLat - bottomLat);
        }

        public double Lat { get; set; }

        public double Lng { get; set; }

        public double WidthLng { get; set; }

        public double HeightLat { get; set; }

        public double Left { get { return Lng; } }

        public double Top { get { return Lat; } }

        public double Right { get { return Lng + WidthLng; } }

        public double Bottom { get { return Lat - HeightLat; } }

        public PointLatLng LocationTopLeft { get { return new PointLatLng(Top, Left); } }

        public PointLatLng LocationRightBottom { get { return new PointLatLng(Bottom, Right); } }

        public PointLatLng LocationMiddle
        {
            get { return new PointLatLng(Lat - HeightLat / 2, Lng + WidthLng / 2); }
        }

        public bool IsEmpty
        {
            get { return Lat == 0 && Lng == 0 && WidthLng == 0 && HeightLat == 0; }
        }

        /// <summary>
        /// Grows the rectangle by lat on the top and bottom and by lng on the left and right.
        /// </summary>
        public void Inflate(double lat, double lng)
        {
            Lat += lat;
            Lng -= lng;
            WidthLng += 2 * lng;
            HeightLat += 2 * lat;
        }
    }
}
