/*
 * A stretch of route held as an ordered list of timestamped GPS points, plus history events sorted
 * by time. Reading Points returns a new list each time, into which every history event is placed
 * by interpolation: the event's fraction of the time span from StartPoint to EndPoint becomes the
 * same fraction of the route's Distance, and the point found there is inserted and written back to
 * the event. HistoryEvents, AddHistoryEvent and the interpolation all lock historyEvents.
 * StartPoint, EndPoint and Distance read the stored points, which reading Points does not change.
 */
using System.Collections.Generic;
using System;
using GMap.NET.MapProviders;
using GMap.NET;
using System.Drawing;

namespace GPSHandler
{
    public class RouteSegment
    {
        private List<TimestampGPSPoint> points;
        /// <summary>
        /// Events are keyed by themselves and ordered by CompareTo on Timestamp, so adding a second
        /// event with an equal Timestamp makes SortedList.Add throw ArgumentException.
        /// </summary>
        private SortedList<GPSPositionedHistoryEvent, GPSPositionedHistoryEvent> historyEvents;

        /// <summary>
        /// Constructs a new route segment between p1 and p2 as a
        /// straight line between the two endpoints.
        /// </summary>
        /// <param name="p1">The first endpoint</param>
        /// <param name="p2">The second endpoint</param>
        /// <param name="combinePointsDistance">Not used.</param>
        public RouteSegment(TimestampGPSPoint p1, TimestampGPSPoint p2, double combinePointsDistance)
            : this(new List<TimestampGPSPoint>(new TimestampGPSPoint[] { p1, p2}))
        {
        }

        /// <summary>
        /// Creates a new route segment using the specified list of 
        /// TimestampedGPSPoint objects. No modifications are made
        /// to the points.
        /// </summary>
        /// <param name="points">The points to include in this segment.</param>
        public RouteSegment(List<TimestampGPSPoint> points)
        {
            // The points go into a new list, so later changes to the caller's list do not alter
            // the segment.
            this.points = new List<TimestampGPSPoint>();

            this.points.AddRange(points);

            historyEvents = new SortedList<GPSPositionedHistoryEvent, GPSPositionedHistoryEvent>();
        }

        /// <summary>
        /// Gets the history events which occurred in this
        /// route segment.
        /// </summary>
        public IEnumerable<GPSPositionedHistoryEvent> HistoryEvents
        {
            get
            {
                GPSPositionedHistoryEvent[] hEvents;
                // The copy is taken under the lock, so callers can enumerate it while other
                // threads add events.
                lock (historyEvents)
                {
                    hEvents = new GPSPositionedHistoryEvent[historyEvents.Values.Count];
                    historyEvents.Values.CopyTo(hEvents, 0);
                    return hEvents;
                }
            }
        }
        /// <summary>
        /// Calculates the bounding rectangle for this route
        /// segment using the specified Converter to conver
        /// PointLatLngs in this RouteSegment to GPoints.
        /// </summary>
        /// <param name="converter">the PointLatLng -> GPoint converter function</param>
        /// <returns>A rectangle bounding the local space</returns>
        public Rectangle LocalBoundingRectangle(Converter<GMap.NET.PointLatLng, GMap.NET.GPoint> converter)
        {
            // Points is read rather than the field, so the box also covers the interpolated
            // history-event points.
            List<TimestampGPSPoint> list = Points;
            Rectangle rect = Rectangle.Empty;


            // Bounds start at sentinel values; a point that passes a bound's test sets that bound
            // to its own coordinate shifted by 50 units in the direction of the test.
            double minx = Double.MaxValue;
            double miny = Double.MinValue;
            double maxx = Double.MinValue;
            double maxy = Double.MaxValue;
            GPoint p;
            foreach (TimestampGPSPoint pt in list)
            {
                p = converter(pt.Point);

                if (p.X < minx)
                {
                    minx = p.X - 50;
                }
                if (p.Y > miny)
                {
                    miny = p.Y + 50;
                }
                if (p.X > maxx)
                {
                    maxx = p.X + 50;
                }
                if (p.Y < maxy)
                {
                    maxy = p.Y - 50;
                }
            }

            // With no points every bound keeps its sentinel and Rectangle.Empty is returned;
            // otherwise the values are truncated to int.
            if (minx != Double.MaxValue &&
                maxx != Double.MinValue &&
                miny != Double.MinValue &&
                maxy != Double.MaxValue)
            {
                rect = Rectangle.FromLTRB((int)minx, (int)miny, (int)maxx, (int)maxy);
            }

            return rect;
        }

        /// <summary>
        /// Result of interpolation: the point found and the list index to insert it at so the list
        /// stays in route order.
        /// </summary>
        private class InsertPointWrapper
        {
            public int index;
            public PointLatLng point;
            public InsertPointWrapper(int index, PointLatLng p)
            {
                point = p;
                this.index = index;
            }
        }

        /// <summary>
        /// Sum of the projection distances between consecutive stored points, or 0 with fewer than
        /// two points; interpolated points are not counted.
        /// </summary>
        public double Distance
        {
            get
            {
                double distance = 0;
                for (int i = 1; i < points.Count; ++i)
                {
                    double dist = GetDistance(points[i - 1].Point, points[i].Point);
                    distance += dist;
                }
                return distance;
            }
        }

        public void AddHistoryEvent(GPSPositionedHistoryEvent state)
        {
            lock (historyEvents)
            {
                historyEvents.Add(state, state);
            }
        }

        /// <summary>
        /// Walks the polyline, keeping a running length, until it reaches routeDistance ×
        /// normalizedDistance, then interpolates within that leg. Example: legs of 3 and 4 with
        /// normalizedDistance 0.5 give a target of 3.5; the running total is 3 after the first leg
        /// and 7 after the second, so p = (3.5 − 3) / 4 = 0.125 and the point is returned with
        /// index 2.
        /// </summary>
        private InsertPointWrapper InterpolateOverRoute(List<TimestampGPSPoint> list, double routeDistance, double normalizedDistance)
        {
            double distance = routeDistance * normalizedDistance;

            if (list.Count > 0)
            {
                PointLatLng s = list[0].Point;
                PointLatLng d;

                double dist = 0;
                for (int i = 1; i < list.Count; ++i)
                {
                    d = list[i].Point;

                    double dist2 = GetDistance(s, d);
                    dist += dist2;

                    if (dist >= distance)
                    {
                        double p = 0;
                        // A zero-length leg gives p = 0, so the point is the leg's start and no
                        // division by zero happens.
                        if (dist2 != 0)
                        {
                            p = (distance - (dist - dist2)) / dist2;
                        }
                        double lat = LinearInterpolate(s.Lat, d.Lat, p);
                        double lon = LinearInterpolate(s.Lng, d.Lng, p);
                        return new InsertPointWrapper(i, new PointLatLng(lat, lon));
                    }
                    s = d;
                }
                // Reached when the target lies beyond the total length, such as a
                // normalizedDistance over 1, or when the list holds a single point.
                return null;
            }
            else
            {
                return null;
            }
        }

        private double GetDistance(PointLatLng p1, PointLatLng p2)
        {
            // Distance and InterpolateOverRoute both measure through this projection of
            // GMapProviders.EmptyProvider, so their lengths share one unit.
            return (GMapProviders.EmptyProvider as GMapProvider).Projection.GetDistance(p1, p2);
        }

        private double LinearInterpolate(double a, double b, double x)
        {
            // x = 0 gives a, x = 1 gives b, and x = 0.25 gives the value a quarter of the way from
            // a to b.
            return a * (1.0 - x) + b * x;
        }

        private void InsertPoints(List<TimestampGPSPoint> list)
        {

            lock (historyEvents)
            {
                // Events arrive in timestamp order, and each insertion lands in the same list, so
                // later events are interpolated over a list that already holds the earlier ones.
                foreach (GPSPositionedHistoryEvent state in historyEvents.Values)
                {
                    bool notMoving = false;

                    if (!notMoving)
                    {
                        DateTime start = StartPoint.TimeStamp;
                        DateTime end = EndPoint.TimeStamp;

                        double seconds = (end - start).TotalSeconds;
                        double dist = (state.Timestamp - start).TotalSeconds;

                        // Example: StartPoint at 10:00:00, EndPoint at 10:00:10 and an event at
                        // 10:00:05 give p = 0.5, placing the event halfway along Distance.
                        double p = dist / seconds;
                        InsertPointWrapper wrapper = InterpolateOverRoute(list, Distance, p);
                        if (wrapper != null)
                        {
                            TimestampGPSPoint gpsPoint =
                                new TimestampGPSPoint(wrapper.point, state.Timestamp, state.State);
                            // PositionState goes to the event's own override, and the Lat and Lng
                            // assignments that follow each raise OnPositionChanged.
                            state.PositionState(wrapper.point.Lat, wrapper.point.Lng);
                            state.Lat = wrapper.point.Lat;
                            state.Lng = wrapper.point.Lng;
                            list.Insert(wrapper.index, gpsPoint);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Gets the points in this segment.
        /// </summary>
        public List<TimestampGPSPoint> Points
        {
            get
            {
                List<TimestampGPSPoint> routeSegmentPoints =
                    new List<TimestampGPSPoint>();
                foreach (TimestampGPSPoint point in points)
                {
                    // Each stored point is wrapped in a new TimestampGPSPoint before
                    // interpolation, so inserting into this list leaves the stored list's order
                    // and count unchanged.
                    routeSegmentPoints.Add(new TimestampGPSPoint(point));
                }
                // Event positions are recomputed on every read and written back into the events
                // each time.
                InsertPoints(routeSegmentPoints);

                return routeSegmentPoints;
            }
            set
            {
                // The setter keeps the given list itself, so later changes made by the caller show
                // up in the segment.
                points = value;
            }
        }

        /// <summary>
        /// Gets the starting point of this segment.
        /// </summary>
        public TimestampGPSPoint StartPoint
        {
            get
            {
                //the 'real' starting point will be the 1st
                //point in the resolved points
                if (points.Count > 0)
                {
                    return points[0];
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the ending point of this segment.
        /// </summary>
        public TimestampGPSPoint EndPoint
        {
            get
            {
                //the 'real' endpoint will be the last
                //point in the resolved points
                if (points.Count > 0)
                {
                    return points[points.Count - 1];
                }
                return null;
            }
        }

    }
}
