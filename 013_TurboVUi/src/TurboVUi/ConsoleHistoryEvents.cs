using System;
using DBManagerLib;

namespace TurboVUi
{
    /// <summary>
    /// The console's record of a subscriber that stopped: its position when the stop began.
    /// </summary>
    [Serializable()]
    public class StopHistoryEvent : GPSHistoryEventV2
    {
        public StopHistoryEvent() { }
        public StopHistoryEvent(DateTime dt, User user, float lat, float lon)
            : base(dt, user, 0, 0, lat, lon, 0)
        {
        }
    }

    /// <summary>
    /// The console's record of a geofence condition met: the fence, its users, how long it had
    /// held and where.
    /// </summary>
    [Serializable()]
    public class GeoFenceConditionHistoryEvent : HistoryEventV2
    {
        [Queryable]
        public string Name = "";

        [Queryable]
        public string userNames = "";

        public TimeSpan CondionMetFor;

        public GeoRegion Region = new GeoRegion();

        public GeoFenceConditionHistoryEvent() { }
        public GeoFenceConditionHistoryEvent(DateTime dt, User user)
            : base(dt, user, 0, 0)
        {
        }
    }

    /// <summary>
    /// Two corners of an area.
    /// </summary>
    [Serializable()]
    public class GeoRegion
    {
        public double Lat1, Lng1, Lat2, Lng2;
    }
}
