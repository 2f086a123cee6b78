using System;
using System.Collections.Generic;
using System.Linq;
using TurboVUi;

namespace GPSHandler
{
    /// <summary>
    /// A user's routes in time order over the last MinutesToTrackRoutes minutes (UTC fix times).
    /// Routes never overlap in time: an older route that runs past the start of a new one is cut
    /// back to end there.
    /// </summary>
    public class RoutePath
    {
        private readonly List<GPSRoute> routes = new List<GPSRoute>();

        public event GPSRouteAdded OnGPSRouteAdded;
        public event GPSRouteRemoved OnGPSRouteRemoved;
        public event GPSRouteModified OnGPSRouteModified;
        public event HistoryEventAdded OnHistoryEventAdded;
        public event HistoryEventRemoved OnHistoryEventRemoved;
        public event RouteUpdatesComplete OnRouteUpdatesComplete;

        public RoutePath(double minutesToTrackRoutes)
        {
            this.MinutesToTrackRoutes = minutesToTrackRoutes;
            this.TrimRoutesByTime = true;
        }

        public double MinutesToTrackRoutes { get; set; }

        /// <summary>
        /// When false (an archived route), no route is dropped for its age.
        /// </summary>
        public bool TrimRoutesByTime { get; set; }

        public List<GPSRoute> RouteSegments
        {
            get { lock (routes) { return new List<GPSRoute>(routes); } }
        }

        /// <summary>
        /// The points of all routes in order; a route's first point is left out where it repeats
        /// the previous route's last one.
        /// </summary>
        public List<TimestampGPSPoint> Points
        {
            get
            {
                List<TimestampGPSPoint> points = new List<TimestampGPSPoint>();
                foreach (GPSRoute route in RouteSegments)
                {
                    foreach (TimestampGPSPoint point in route.Points)
                    {
                        if (points.Count == 0 || !points[points.Count - 1].Equals(point))
                        {
                            points.Add(point);
                        }
                    }
                }
                return points;
            }
        }

        public TimestampGPSPoint FirstPoint
        {
            get { lock (routes) { return routes.Count > 0 ? routes[0].StartPoint : null; } }
        }

        public TimestampGPSPoint LastPoint
        {
            get { lock (routes) { return routes.Count > 0 ? routes[routes.Count - 1].EndPoint : null; } }
        }

        /// <summary>
        /// The latest route end or start before the time, or null.
        /// </summary>
        public TimestampGPSPoint GetPreviousPointFromTimestamp(DateTime timestamp)
        {
            lock (routes)
            {
                return routes.SelectMany(r => new TimestampGPSPoint[] { r.StartPoint, r.EndPoint })
                    .Where(p => p.TimeStamp < timestamp).OrderBy(p => p.TimeStamp).LastOrDefault();
            }
        }

        public bool IsAfterLastUpdate(DateTime timestamp)
        {
            TimestampGPSPoint last = LastPoint;
            return last == null || timestamp > last.TimeStamp;
        }

        /// <summary>
        /// Adds a route in time order and drops routes older than the window. Returns the older
        /// route that was cut back to the new route's start (it stays in the path), or null.
        /// </summary>
        public GPSRoute Add(GPSRoute route)
        {
            GPSRoute cut = null, cutFrom = null;
            List<GPSRoute> removed;
            lock (routes)
            {
                DateTime start = route.StartPoint.TimeStamp;
                int index = routes.FindIndex(r => r.StartPoint.TimeStamp > start);
                if (index < 0) index = routes.Count;
                if (index > 0 && routes[index - 1].EndPoint.TimeStamp > start)
                {
                    cutFrom = routes[index - 1];
                    List<TimestampGPSPoint> points = cutFrom.Points.Where(p => p.TimeStamp < start).ToList();
                    points.Add(route.StartPoint);
                    cut = new GPSRoute(points);
                    routes[index - 1] = cut;
                }
                routes.Insert(index, route);
                removed = Trim();
            }
            if (OnGPSRouteAdded != null) OnGPSRouteAdded(this, route);
            if (cut != null && OnGPSRouteModified != null) OnGPSRouteModified(this, cutFrom, cut);
            RaiseRemoved(removed);
            return cut;
        }

        /// <summary>
        /// Puts a route in place of one still in the path (a resolved road route for a segment).
        /// </summary>
        public void UpdateRoute(GPSRoute newRoute, GPSRoute oldRoute)
        {
            lock (routes)
            {
                int index = routes.IndexOf(oldRoute);
                if (index < 0)
                {
                    return;
                }
                routes[index] = newRoute;
            }
            if (OnGPSRouteModified != null) OnGPSRouteModified(this, oldRoute, newRoute);
            if (OnRouteUpdatesComplete != null) OnRouteUpdatesComplete(this);
        }

        private List<GPSRoute> Trim()
        {
            List<GPSRoute> removed = new List<GPSRoute>();
            if (TrimRoutesByTime)
            {
                DateTime oldest = DateTime.UtcNow.AddMinutes(-MinutesToTrackRoutes);
                removed = routes.Where(r => r.EndPoint.TimeStamp < oldest).ToList();
                routes.RemoveAll(removed.Contains);
            }
            return removed;
        }

        private void RaiseRemoved(List<GPSRoute> removed)
        {
            foreach (GPSRoute route in removed)
            {
                if (OnGPSRouteRemoved != null) OnGPSRouteRemoved(this, route);
                HistoryEventV2 evt = route.StartPoint.State as HistoryEventV2;
                if (evt != null && OnHistoryEventRemoved != null)
                {
                    OnHistoryEventRemoved(this, new GPSPositionedHistoryEvent(DateTime.SpecifyKind(evt.timestamp, DateTimeKind.Utc), evt, route.StartPoint.Point));
                }
            }
            if (OnRouteUpdatesComplete != null) OnRouteUpdatesComplete(this);
        }
    }
}
