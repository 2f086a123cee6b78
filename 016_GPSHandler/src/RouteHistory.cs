/*
 * Keeps a time-ordered list of route segments built from timestamped GPS points, and drops
 * segments whose start falls outside a rolling window of minutes before now. Non-GPS history
 * events are attached to the segment whose start–end time range covers their timestamp. Events
 * that fit no segment wait in a buffer capped at 100, and each new road route triggers a retry.
 * The segment, request and buffer lists are each locked only long enough to copy or change them,
 * and every public event fires after the lock is released, from the copied data. The properties
 * flatten the segments into point lists for display.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using GMap.NET;
using GMap.NET.MapProviders;

using TurboVUi;

namespace GPSHandler {
    public class RouteHistory : IDisposable {

        /// <summary>
        /// Cap on events waiting for a covering segment; QueueHistoryEventForGPSPositioning drops
        /// the oldest events beyond it.
        /// </summary>
        private const int MAX_BUFFERED_HISTORY_EVENTS = 100;
        private const double kmInOneMile = 1.609344;
        /// <summary>
        /// Equals 0.005 × kmInOneMile, so 0.005 miles expressed in kilometres.
        /// </summary>
        public const double DEFAULT_COMBINE_POINTS_DISTANCE = 0.00804672;

        /// <summary>
        /// Handed to each RouteSegment built in CreateFromHistoryEvents.
        /// </summary>
        private double combinePointsDistance;
        private double minutesToTrackPoints;

        /// <summary>
        /// Held in insertion order and used as its own lock object. Readers copy it with ToArray
        /// inside the lock and work on the copy.
        /// </summary>
        private List<RouteSegment> routeSegments;
        private List<RouteRequest> requests;
        /// <summary>
        /// Returned by StartPoint, EndPoint and RouteWaypoints when there are no segments.
        /// </summary>
        private TimestampGPSPoint lastPoint;
        /// <summary>
        /// Events whose timestamp no segment covered yet, oldest first.
        /// </summary>
        private List<GPSPositionedHistoryEvent> bufferedHistoryEvents;
        private bool shouldRequestRoutes;

        public event GPSRouteAdded OnGPSRouteAdded;
        public event GPSRouteRemoved OnGPSRouteRemoved;
        public event GPSRouteModified OnGPSRouteModified;
        public event HistoryEventAdded OnHistoryEventAdded;
        public event HistoryEventRemoved OnHistoryEventRemoved;

        static RouteHistory() {
        }

        public static RouteRequestManager RouteRequestManager {
            get {
                return null;
            }
        }

        public bool ShouldRequestRoutes {
            get {
                return shouldRequestRoutes;
            }
            set {
                shouldRequestRoutes = value;
            }
        }


        /// <summary>
        /// Rejects a negative combine distance before any state is set. The window is assigned
        /// through the MinutesToTrackPoints property.
        /// </summary>
        public RouteHistory(double minutesToTrackPoints, double combinePointsDistance, bool shouldRequestRoutes) {
            if(combinePointsDistance < 0) {
                throw new ArgumentOutOfRangeException("Combined distance cannot be negative.");
            }

            MinutesToTrackPoints = minutesToTrackPoints;
            this.shouldRequestRoutes = shouldRequestRoutes;
            this.combinePointsDistance = combinePointsDistance;

            bufferedHistoryEvents = new List<GPSPositionedHistoryEvent>();
            requests = new List<RouteRequest>();
            routeSegments = new List<RouteSegment>();
            lastPoint = null;
        }

        ~RouteHistory() {
            Dispose();
        }

        public void Dispose() {
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Retention window in minutes. AddRoute removes any segment whose start is this many
        /// minutes or more before the current UTC time.
        /// </summary>
        public double MinutesToTrackPoints {
            get {
                return minutesToTrackPoints;
            }
            set {
                if(minutesToTrackPoints < 0) {
                    throw new ArgumentException("Minutes to track points must be positive or zero.");
                }
                minutesToTrackPoints = value;
            }
        }

        /// <summary>
        /// Unions the screen rectangles of all segments, using the caller's lat/lng-to-pixel
        /// converter. It returns Rectangle.Empty when there are no segments, because Empty also
        /// marks "nothing accumulated yet".
        /// </summary>
        public Rectangle BoundingRectangle(Converter<PointLatLng, GPoint> converter) {
            var routeSegmentsSnapshot = default(RouteSegment[]);
            lock(routeSegments) {
                routeSegmentsSnapshot = routeSegments.ToArray();
            }


            var result = Rectangle.Empty;
            foreach(var segment in routeSegmentsSnapshot) {
                var segmentRectangle = segment.LocalBoundingRectangle(converter);
                if(result == Rectangle.Empty) {
                    result = segmentRectangle;
                }
                else {
                    result = Rectangle.Union(result, segmentRectangle);
                }
            }
            return result;
        }

        /// <summary>
        /// Checks only the start and end point of each segment, not the points between them. It
        /// returns the first one, in list order, whose GMap distance to (lat, lng) is at most
        /// distance; that distance is in kilometres. It returns null if no such point exists.
        /// </summary>
        public TimestampGPSPoint FindPointWithinDistance(double distance, double lat, double lng) {
            PointLatLng checkPoint = new PointLatLng(lat, lng);
            var routeSegmentsSnapshot = default(RouteSegment[]);
            lock(routeSegments) {
                routeSegmentsSnapshot = routeSegments.ToArray();
            }

            foreach(var routeSegment in routeSegmentsSnapshot) {
                double startDist = GMapProviders.EmptyProvider.Projection.GetDistance(routeSegment.StartPoint.Point,
                    checkPoint);
                if(startDist <= distance)
                    return routeSegment.StartPoint;
                double endDist = GMapProviders.EmptyProvider.Projection.GetDistance(routeSegment.EndPoint.Point,
                    checkPoint);
                if(endDist <= distance)
                    return routeSegment.EndPoint;
            }

            return null;
        }

        /// <summary>
        /// Retries every buffered event against the current segments. It works on a copy, removes
        /// only the events that were placed, and then raises OnHistoryEventAdded outside both
        /// locks. Events buffered by another thread after the copy was taken stay in the buffer.
        /// </summary>
        private void ExamineBufferedHistoryEvents() {
            var bufferedHistoryEventsSnapshot = default(GPSPositionedHistoryEvent[]);
            lock(bufferedHistoryEvents) {
                bufferedHistoryEventsSnapshot = bufferedHistoryEvents.ToArray();
            }

            //WARNING: This ugly code exists to prevent the OnHistoryEventAdded event from being invoked within a lock clause.
            var positionedHistoryEvents = new List<GPSPositionedHistoryEvent>();
            foreach(var state in bufferedHistoryEventsSnapshot) {
                if(TryInsertHistoryEvent(state)) {
                    positionedHistoryEvents.Add(state);
                }
            }

            lock(bufferedHistoryEvents) {
                foreach(var state in positionedHistoryEvents) {
                    bufferedHistoryEvents.Remove(state);
                }
            }

            foreach(var state in positionedHistoryEvents) {
                if(OnHistoryEventAdded != null) {
                    OnHistoryEventAdded(this, state);
                }
            }
        }

        /// <summary>
        /// Inclusive at both ends, and false when either bound is missing. Seconds are truncated
        /// toward zero, so a check time 0.5 s before start gives (int)(-0.5) = 0 and still counts
        /// as inside.
        /// </summary>
        private bool WithinInterval(DateTime? start, DateTime? end, DateTime check) {
            if(start != null && end != null) {
                int secondsAfter = (int)(check - start.Value).TotalSeconds;
                int secondsBefore = (int)(end.Value - check).TotalSeconds;
                return secondsAfter >= 0 && secondsBefore >= 0;
            }
            else return false;
        }

        /// <summary>
        /// Adds the event to the first segment in list order whose time range covers its timestamp.
        /// It raises no event itself; each caller raises OnHistoryEventAdded once it holds no lock.
        /// </summary>
        private bool TryInsertHistoryEvent(GPSPositionedHistoryEvent state) {
            var stateTime = state.Timestamp;

            var routeSegmentsSnapshot = default(RouteSegment[]);
            lock(routeSegments) {
                routeSegmentsSnapshot = routeSegments.ToArray();
            }
            foreach(var candidate in routeSegmentsSnapshot) {
                if(WithinInterval(candidate.StartPoint.TimeStamp, candidate.EndPoint.TimeStamp, stateTime)) {
                    candidate.AddHistoryEvent(state);
                    var points = candidate.Points;
                    //WARNING: We wait until after leaving the lock to fire the OnHistoryEventAdded event.

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Straight-line distance between the route's ends divided by its road length. For example,
        /// 4 km apart along a 5 km route gives 0.8. A zero-length route gives an infinite or NaN
        /// result from double division.
        /// </summary>
        private double isCorrectRoute(RouteRequest req) {

            PointLatLng point1 = req.Route.StartPoint.Point;
            PointLatLng point2 = req.Route.EndPoint.Point;

            //Find the Distance between these two latlongs
            double distanceBetween = GMapProviders.EmptyProvider.Projection.GetDistance(point1,point2);
            double totalRouteDistance = req.Route.DistanceInKm; // get the distance from the route

            return distanceBetween / totalRouteDistance;
        }

        /// <summary>
        /// The request leaves the pending list first, so canceled or failed requests are cleared
        /// too. Only a route with at least two points becomes a segment.
        /// </summary>
        private void routeCallback(GMap.NET.MapRoute mapRoute, RouteRequest request) {
            lock(requests) {
                requests.Remove(request);
            }

            if(request != null && !request.IsCanceled) {
                if(mapRoute != null && mapRoute.Points.Count > 1) {
                    var routePoints = new List<TimestampGPSPoint>();
                    DateTime start = request.Start.TimeStamp, end = request.End.TimeStamp;
                    TimeSpan span = end - start;

                    // Spreads the request's time span evenly over the route points. For example, 3
                    // points over 60 s gives an increment of 30 s, so the stamps are start, +30 s
                    // and +60 s.
                    double pointTimeIncrement = span.TotalSeconds / (mapRoute.Points.Count - 1);
                    for(int i = 0; i < mapRoute.Points.Count; i++) {
                        PointLatLng point = mapRoute.Points[i];
                        DateTime stamp = start.AddSeconds(pointTimeIncrement * i);

                        //Pass state to only the first and last points, from start to end.
                        object state = null;
                        if(i == 0) {
                            state = request.Start.State;
                        }
                        else if(i == mapRoute.Points.Count - 1) {
                            state = request.End.State;
                        }

                        routePoints.Add(new TimestampGPSPoint(point, stamp, state));
                    }

                    // The road route becomes a segment of the history before the buffered events
                    // are examined, so they can land on it.
                    lock(routeSegments) {
                        routeSegments.Add(new RouteSegment(routePoints));
                    }

                    // Runs after the segment is added, so buffered events whose time falls inside
                    // the new route can be placed.
                    ExamineBufferedHistoryEvents();

                    if(OnGPSRouteAdded != null) {
                        OnGPSRouteAdded.Invoke(this, routePoints);
                    }
                }
            }
        }



        /// <summary>
        /// Appends the segment and then sweeps every segment against the retention window,
        /// including the new one. A segment is removed when its start lies in the future (span &lt;
        /// 0) or at least MinutesToTrackPoints ago. For example, with a 30-minute window, a segment
        /// that started 45 minutes ago is removed. A window of 0 removes every segment.
        /// </summary>
        private void AddRoute(RouteSegment route) {
            if(route == null) {
                throw new ArgumentNullException("Route cannot be null.");
            }

            var removedSegments = new List<RouteSegment>();
            lock(routeSegments) {
                routeSegments.Add(route);
                for(int i = 0; i < routeSegments.Count; i++) {
                    var candidate = routeSegments[i];
                    var start = candidate.StartPoint.TimeStamp;
                    var end = DateTime.UtcNow;
                    double span = (end - start).TotalMinutes;
                    if(span < 0 || span >= MinutesToTrackPoints) {
                        routeSegments.RemoveAt(i);
                        removedSegments.Add(candidate);
                        // Steps back so the element that shifted into slot i is also checked.
                        i--;
                    }
                }
            }

            var requestsSnapshot = default(RouteRequest[]);
            lock(requests) {
                requestsSnapshot = requests.ToArray();
            }


            // Fires for the new route even if the sweep just removed it. The removal events follow
            // it.
            if(OnGPSRouteAdded != null) {
                OnGPSRouteAdded.Invoke(this, route.Points);
            }

            foreach(var removedSegment in removedSegments) {
                if(OnGPSRouteRemoved != null) {
                    OnGPSRouteRemoved.Invoke(this, removedSegment);
                }

                // Each removed segment's attached history events are reported as removed as well.
                foreach(var state in removedSegment.HistoryEvents) {
                    if(OnHistoryEventRemoved != null) {
                        OnHistoryEventRemoved.Invoke(this, state);
                    }
                }
            }
        }

        /// <summary>
        /// Pairs consecutive GPS events into segments, so points p1, p2, p3 give p1→p2 and p2→p3,
        /// with each point carrying its source event as state. A single GPS event produces no
        /// segment. Each segment goes through AddRoute, so the retention window is applied against
        /// the current time while loading.
        /// </summary>
        public static RouteHistory CreateFromHistoryEvents(double minutesToTrackPoints, double combinePointsDistance, bool shouldRequestRoutes, IEnumerable<HistoryEventV2> orderedHistoryEvents) {

            var route = new RouteHistory(minutesToTrackPoints, combinePointsDistance, shouldRequestRoutes);
            RouteSegment lastSegment = null;
            TimestampGPSPoint start = null, end = null;
            var bufferedEvents = new List<HistoryEventV2>();
            foreach(var ev in orderedHistoryEvents) {
                if(ev is GPSHistoryEventV2) {
                    var gpsEvent = (GPSHistoryEventV2)ev;
                    var coord = new PointLatLng((double)gpsEvent.lat, (double)gpsEvent.lon);
                    var gps = new TimestampGPSPoint(coord, gpsEvent.timestamp, ev);
                    if(start == null) {
                        start = gps;
                    }
                    else if(end == null) {
                        end = gps;

                        var segment = new RouteSegment(start, end, combinePointsDistance);
                        // The end point becomes the next segment's start, which keeps segments
                        // joined end to start.
                        start = end;
                        end = null;

                        route.AddRoute(segment);
                        bufferedEvents.Clear();

                        lastSegment = segment;
                    }
                }
                else {
                    bufferedEvents.Add(ev);
                }
            }
            return route;
        }

        /// <summary>
        /// Places the event on a covering segment and reports it as added. Otherwise the event is
        /// buffered, and when the buffer goes over 100 the oldest entries are dropped and reported
        /// through OnHistoryEventRemoved. For example, the 101st buffered event evicts the one at
        /// index 0.
        /// </summary>
        public void QueueHistoryEventForGPSPositioning(GPSPositionedHistoryEvent state) {
            if(!TryInsertHistoryEvent(state)) {
                var expired = new List<GPSPositionedHistoryEvent>();
                lock(bufferedHistoryEvents) {
                    bufferedHistoryEvents.Add(state);
                    while(bufferedHistoryEvents.Count > MAX_BUFFERED_HISTORY_EVENTS) {
                        var expiredEvent = bufferedHistoryEvents[0];
                        expired.Add(expiredEvent);
                        bufferedHistoryEvents.RemoveAt(0);
                    }
                }
                foreach(var expiredEvent in expired) {
                    if(OnHistoryEventRemoved != null) {
                        OnHistoryEventRemoved(this, expiredEvent);
                    }
                }
            }
            else {
                if(OnHistoryEventAdded != null) {
                    OnHistoryEventAdded(this, state);
                }
            }
        }

        /// <summary>
        /// Concatenates all segment points in order. From the second segment on, each segment's
        /// first point is skipped, on the basis that it repeats the previous segment's last point,
        /// as CreateFromHistoryEvents builds them.
        /// </summary>
        public List<TimestampGPSPoint> Route {
            get {
                var result = new List<TimestampGPSPoint>();
                var routeSegmentsSnapshot = default(RouteSegment[]);
                lock(routeSegments) {
                    routeSegmentsSnapshot = routeSegments.ToArray();
                }

                if(routeSegmentsSnapshot != null && routeSegmentsSnapshot.Length > 0) {
                    var points = routeSegmentsSnapshot[0].Points;
                    result.AddRange(points);
                    for(int i = 1; i < routeSegmentsSnapshot.Length; i++) {
                        var subsequent = routeSegmentsSnapshot[i];
                        points = subsequent.Points;

                        // Reached only when the first segment had no points; the whole segment is
                        // then taken so its first point is not lost.
                        if(result.Count == 0) {
                            result.AddRange(points);
                        }
                        else {
                            for(int j = 1; j < points.Count; j++) {
                                result.Add(points[j]);
                            }
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Collects every point that carries a state object, across all segments in order. For
        /// points built by routeCallback, only the first and last of each road route carry state.
        /// </summary>
        public List<TimestampGPSPoint> RouteEvents {
            get {
                var result = new List<TimestampGPSPoint>();
                var routeSegmentsSnapshot = default(RouteSegment[]);
                lock(routeSegments) {
                    routeSegmentsSnapshot = routeSegments.ToArray();
                }
                for(int i = 0; i < routeSegmentsSnapshot.Length; i++) {
                    var subsequent = routeSegmentsSnapshot[i];
                    var points = subsequent.Points;

                    for(int j = 0; j < points.Count; j++) {
                        var point = points[j];
                        var state = points[j].State;
                        if(state != null) {
                            result.Add(points[j]);
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Returns the first segment's start and end, then the end of each later segment. A segment
        /// adds its start too only if nothing has been collected yet. With no segments it falls
        /// back to lastPoint, or an empty list when that is null.
        /// </summary>
        public List<TimestampGPSPoint> RouteWaypoints {
            get {
                var result = new List<TimestampGPSPoint>();
                var routeSegmentsSnapshot = default(RouteSegment[]);
                lock(routeSegments) {
                    routeSegmentsSnapshot = routeSegments.ToArray();
                }
                if(routeSegmentsSnapshot.Length > 0) {
                    var points = routeSegmentsSnapshot[0].Points;
                    if(points.Count > 0) {
                        result.Add(points[0]);
                        result.Add(points[points.Count - 1]);
                    }
                    for(int i = 1; i < routeSegmentsSnapshot.Length; i++) {
                        var subsequent = routeSegmentsSnapshot[i];
                        points = subsequent.Points;

                        if(points.Count > 0) {
                            if(result.Count > 0) {
                                result.Add(points[points.Count - 1]);
                            }
                            else {
                                result.Add(points[0]);
                                result.Add(points[points.Count - 1]);
                            }
                        }
                    }
                }
                else if(lastPoint != null) {
                    result.Add(lastPoint);
                }
                return result;
            }
        }

        /// <summary>
        /// Last point of the newest segment, read under the lock, or lastPoint when there are no
        /// segments.
        /// </summary>
        public TimestampGPSPoint EndPoint {
            get {
                lock(routeSegments) {
                    if(routeSegments.Count > 0) {
                        var routeSegment = routeSegments[routeSegments.Count - 1];
                        return routeSegment.EndPoint;
                    }
                    else {
                        return lastPoint;
                    }
                }
            }
        }

        /// <summary>
        /// First point of the oldest retained segment, or lastPoint when there are no segments.
        /// </summary>
        public TimestampGPSPoint StartPoint {
            get {
                lock(routeSegments) {
                    if(routeSegments.Count > 0) {
                        var routeSegment = routeSegments[0];
                        return routeSegment.StartPoint;
                    }
                    else {
                        return lastPoint;
                    }
                }
            }
        }
    }
}
