using System;
using System.Collections;
using GPSHandler;
using SelvoRix;
using TurboVUi;
using XPTable.Models;

namespace GPSDisplay
{
    /// <summary>
    /// A row of the address lookup's table: a subscriber and their distance from the looked-up location, in the
    /// converter's unit (the cell's Data holds the number for sorting).
    /// </summary>
    public class SubscriberDistanceRow : Row
    {
        private readonly Location location;
        private readonly IDistanceConvert converter;
        private readonly IDistanceMeasure measure = new GMapsDistanceMeasurer();
        private readonly Cell cellName;
        private readonly Cell cellDistance;

        public SubscriberDistanceRow(Location location, IDistanceConvert converter, User toUser, float lat, float lon)
        {
            this.location = location;
            this.converter = converter;
            ToUser = toUser;
            cellName = new Cell(toUser.ToString());
            cellDistance = new Cell("");
            Cells.Add(cellName);
            Cells.Add(cellDistance);
            UpdateDistance(lat, lon);
        }

        public User ToUser { get; private set; }

        public void UpdateDistance(float lat, float lon)
        {
            double km = measure.DistanceInKm(location.Lat, location.Lon, lat, lon);
            double distance = converter.Convert(km, DistanceUnit.Kilometer);
            cellDistance.Data = distance;
            cellDistance.Text = distance.ToString("0.00") + " " + converter.UnitsAbbreviation;
        }
    }

    /// <summary>
    /// Orders distance cells by their number.
    /// </summary>
    public class DistanceCompare : IComparer
    {
        public int Compare(object x, object y)
        {
            Cell a = x as Cell;
            Cell b = y as Cell;
            double da = a != null && a.Data is double ? (double)a.Data : double.MaxValue;
            double db = b != null && b.Data is double ? (double)b.Data : double.MaxValue;
            return da.CompareTo(db);
        }
    }
}
