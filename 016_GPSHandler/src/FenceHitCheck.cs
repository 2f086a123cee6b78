using TurboVUi;
using SelvoRix;

namespace GPSHandler
{
    /// <summary>
    /// Met while the user is inside the fence (HitTestType.INSIDE) or outside it (OUTSIDE), since
    /// the fix at which that began. Subclasses test something else per fix.
    /// </summary>
    public class FenceHitCheck : AbstractFenceConditionLogic
    {
        private readonly UserHash<ConditionChangeTimestamp> changes = new UserHash<ConditionChangeTimestamp>();

        public FenceHitCheck(IGeoFence fence, FenceConditionFileSettings condition)
            : base(fence, condition)
        {
        }

        protected virtual bool IsMet(GPSHistoryEventV2 gpsEvent)
        {
            bool inside = Fence.HitTest(gpsEvent.lat, gpsEvent.lon);
            return FenceConditionData.HitTest == HitTestType.INSIDE ? inside : !inside;
        }

        public override BoolWrapper IsUserMeetingCondition(GPSHistoryEventV2 gpsEvent)
        {
            bool met = IsMet(gpsEvent);
            ConditionChangeTimestamp change;
            lock (changes)
            {
                change = changes[gpsEvent.user];
                if (change == null)
                {
                    change = new ConditionChangeTimestamp();
                    changes[gpsEvent.user] = change;
                }
            }
            change.UpdateCondition(met, gpsEvent.timestamp);
            return new BoolWrapper(met, met ? change.ConditionLastChangedTimestamp : null);
        }
    }

    public class CircleGeoFence : IGeoFence
    {
        private readonly double lat;
        private readonly double lng;
        private readonly IDistanceMeasure measure;

        public CircleGeoFence(string name, double lat, double lng, double radiusKm, IDistanceMeasure measure)
        {
            this.Name = name;
            this.lat = lat;
            this.lng = lng;
            this.RadiusKm = radiusKm;
            this.measure = measure;
        }

        public string Name { get; private set; }

        public double RadiusKm { get; set; }

        /// <summary>
        /// x is the latitude and y the longitude; the edge counts as inside.
        /// </summary>
        public bool HitTest(double x, double y)
        {
            return measure.DistanceInKm(lat, lng, x, y) <= RadiusKm;
        }
    }
}
