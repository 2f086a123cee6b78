// Stand-in for GMap.NET.Core (not served by NuGet): a geographic point in degrees.
using System;
using System.ComponentModel;
using System.Globalization;

namespace GMap.NET
{
    [Serializable]
    [TypeConverter(typeof(PointLatLngConverter))]
    public struct PointLatLng
    {
        public PointLatLng(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
        }

        public double Lat { get; set; }

        public double Lng { get; set; }

        /// <summary>
        /// Moves the point as a screen offset: Lng grows by pos.Lng and Lat shrinks by pos.Lat,
        /// since latitude counts up while screen rows count down. The callers build their drag
        /// offsets this way (lat as click minus target, lng as target minus click).
        /// </summary>
        public void Offset(PointLatLng pos)
        {
            Lat -= pos.Lat;
            Lng += pos.Lng;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}, {1}", Lat, Lng);
        }
    }

    /// <summary>
    /// Reads "lat, lng" text, so a designer .resx can hold a position as a plain string.
    /// </summary>
    public class PointLatLngConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
            {
                return base.ConvertFrom(context, culture, value);
            }
            string[] parts = text.Split(',');
            return new PointLatLng(double.Parse(parts[0], CultureInfo.InvariantCulture),
                double.Parse(parts[1], CultureInfo.InvariantCulture));
        }
    }
}
