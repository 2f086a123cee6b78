using System;
using System.Collections.Generic;
using System.Linq;
using SelvoRix;
using TurboVUi;

namespace GPSHandler
{
    /// <summary>
    /// Builds the logic for a fence condition of the settings: the fence's hit test, and for STOP
    /// and SPEED a second check joined in a CompositeFenceCheck; CONGEST counts the radios inside.
    /// </summary>
    public class FenceConditionLogicBuilder
    {
        public AbstractFenceConditionLogic GetFenceLogicFor(GeoFenceData fence, FenceConditionFileSettings condition)
        {
            IGeoFence geoFence = GetGeoFenceFor(fence);
            FenceHitCheck hitCheck = new FenceHitCheck(geoFence, condition);
            switch (condition.fenceType)
            {
                case FenceType.HIT_TEST:
                    return new CompositeFenceCheck(geoFence, condition, new AbstractFenceConditionLogic[] { hitCheck });
                case FenceType.STOP:
                    return new CompositeFenceCheck(geoFence, condition, new AbstractFenceConditionLogic[] { hitCheck, new FenceStopCheck(geoFence, condition) });
                case FenceType.SPEED:
                    return new CompositeFenceCheck(geoFence, condition, new AbstractFenceConditionLogic[] { hitCheck, new FenceSpeedCheck(geoFence, condition) });
                case FenceType.CONGEST:
                    return new FenceCountCheck(geoFence, condition);
            }
            throw new NotImplementedException("Unhandled fence type " + condition.fenceType);
        }

        private static IGeoFence GetGeoFenceFor(GeoFenceData fence)
        {
            if (fence is GlobalGeoFenceData)
            {
                return new GeoFence(fence.Name, (lat, lng) => true);
            }
            GeoFenceRouteData route = fence as GeoFenceRouteData;
            if (route != null)
            {
                // Inside the corridor: within the route's size of any leg of its segments, as the map draws them
                // (the route editor changes the segments, not the fence's points).
                List<List<PointDoubleData>> segments = route.RouteSegmentsCopy.Select(s => s.Points).ToList();
                return new GeoFence(fence.Name, (lat, lng) => segments.Any(p => Enumerable.Range(1, Math.Max(0, p.Count - 1)).Any(i =>
                    GeoFenceRouteData.distanceToSegment(p[i - 1].x, p[i - 1].y, p[i].x, p[i].y, lat, lng) <= route.SizeInKilometers)));
            }
            List<PointDoubleData> points = fence.Points;
            return new GeoFence(fence.Name, (lat, lng) => IntersectorUtil.PolygonContains(points, lat, lng));
        }

        private static bool Check(double value, NumberCheck check, double limit)
        {
            switch (check)
            {
                case NumberCheck.GREATER_THAN: return value > limit;
                case NumberCheck.GREATER_THAN_EQUAL: return value >= limit;
                case NumberCheck.LESS_THAN: return value < limit;
                case NumberCheck.LESS_THAN_EQUAL: return value <= limit;
                default: return value == limit;
            }
        }

        private class GeoFence : IGeoFence
        {
            private readonly Func<double, double, bool> contains;

            public GeoFence(string name, Func<double, double, bool> contains)
            {
                this.Name = name;
                this.contains = contains;
            }

            public string Name { get; private set; }

            public bool HitTest(double x, double y)
            {
                return contains(x, y);
            }
        }

        /// <summary>
        /// The fix's speed (km/h) against the condition's speed, which the settings keep in mph.
        /// </summary>
        private class FenceSpeedCheck : FenceHitCheck
        {
            private const double KmPerMile = 1.609344;

            public FenceSpeedCheck(IGeoFence fence, FenceConditionFileSettings condition) : base(fence, condition) { }

            protected override bool IsMet(GPSHistoryEventV2 gpsEvent)
            {
                return Check(gpsEvent.speed / KmPerMile, FenceConditionData.numberCheck, FenceConditionData.speed);
            }
        }

        /// <summary>
        /// Counts the condition's radios whose latest fix is inside the fence, and raises the
        /// condition for them when the count passes the check.
        /// </summary>
        private class FenceCountCheck : FenceCongestedCheck
        {
            public FenceCountCheck(IGeoFence fence, FenceConditionFileSettings condition) : base(fence, condition) { }

            public override BoolWrapper IsUserMeetingCondition(GPSHistoryEventV2 gpsEvent)
            {
                User[] inside = UserStateManager.GetAllUsersStates()
                    .Where(s => ContainsUser(s.User) && Fence.HitTest(s.MostRecentState.lat, s.MostRecentState.lon))
                    .Select(s => s.User).ToArray();
                bool met = Check(inside.Length, FenceConditionData.numberCheck, FenceConditionData.congestedCount);
                if (met)
                {
                    RaiseConditionMet(inside);
                }
                return new BoolWrapper(met, null);
            }
        }
    }
}
