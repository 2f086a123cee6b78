using System;
using GMap.NET;

namespace SelvoRix
{
    /// <summary>
    /// The attribute sits above the doc comment; it still applies to the class.
    /// </summary>
    [Serializable]
    /// <summary>
    /// A non-GMap type class that acts as a model.
    /// </summary>
    public class TurboRectLatLng
    {
        /// <summary>
        /// Converts the given coordinates into a TurboRectLatLng.
        /// </summary>
        /// <param name="leftLng">The left Longitude.</param>
        /// <param name="topLat">The top Latatiude.</param>
        /// <param name="rightLng">The right Longitude.</param>
        /// <param name="bottomLat">THe bottom Latatiude.</param>
        /// <returns>A TurboRectLatLng with the given coordinates.</returns>
        public static TurboRectLatLng FromLTRB(
            double leftLng, double topLat,
            double rightLng, double bottomLat)
        {
            // GMap.NET builds the rectangle so its width and height come from the left, top, right
            // and bottom edges.
            RectLatLng orgin = RectLatLng.FromLTRB(leftLng, topLat, rightLng, bottomLat);

            // Only these four values are kept, so the type can be serialized without GMap.NET
            // types in the stored data.
            TurboRectLatLng convert = new TurboRectLatLng();
            convert.lat = orgin.Lat;
            convert.lng = orgin.Lng;
            convert.widthLng = orgin.WidthLng;
            convert.heightLat = orgin.HeightLat;

            return convert;
        }

        /// <summary>
        /// The fields are private with no accessors, so after FromLTRB the values can be read only
        /// by serialization or reflection.
        /// </summary>
        private double lng;
        private double lat;
        private double widthLng;
        private double heightLat;
        /// <summary>
        /// Creates an empty TurboRectLatLng.
        /// </summary>
        public TurboRectLatLng()
        {

        }

    }
}
