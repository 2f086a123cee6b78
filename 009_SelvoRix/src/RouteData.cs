using System;
using System.Collections.Generic;
using System.Linq;
using GMap.NET;

namespace SelvoRix
{
    /// <summary>
    /// Custom data that can be used instead of, but not mistaken for, a List of PointDoubleData.
    /// </summary>
    [Serializable]
    public class RouteData
    {
        /// <summary>
        /// The points for that cross the route.
        /// </summary>
        public PointDoubleData[] points;

        /// <summary>
        /// True if the route contains no points, else false.
        /// </summary>
        private bool isEmpty = false;
        /// <summary>
        /// The points along the route.
        /// </summary>
        public List<PointDoubleData> Points
        {
            // Each read returns a fresh list built from the array, so adding to or removing from
            // the returned list never changes the route; assign the property to replace the
            // points.
            get
            {
                return new List<PointDoubleData>(points);
            }
            set
            {
                // A null value throws here; the list is copied into a new array, so later edits to
                // the passed list do not reach the route.
                points = value.ToArray();
            }
        }

        /// <summary>
        /// A route built this way has no points but IsEmpty stays false; only Empty sets the flag.
        /// </summary>
        public RouteData() : this(new List<PointDoubleData>())
        {
        }

        /// <summary>
        /// Creates a new RouteData with the points.
        /// </summary>
        /// <param name="points">The points for the route.</param>
        public RouteData(List<PointDoubleData> points) : this(points, false)
        {
        }

        /// <summary>
        /// Creates a new RouteData with the points.
        /// </summary>
        /// <param name="points">The points for the route.</param>
        public RouteData(List<PointLatLng> points) : this(Convert(points), false)
        {
        }

        /// <summary>
        /// IsEmpty is taken from the flag alone, never from the point count, so a route built from
        /// an empty list reports false.
        /// </summary>
        private RouteData(List<PointDoubleData> points, bool isEmpty)
        {
            this.points = points.ToArray();
            IsEmpty = isEmpty;
        }

        /// <summary>
        /// Copies Lat into x and Lng into y, so PointDoubleData values in a route hold latitude
        /// first.
        /// </summary>
        private static List<PointDoubleData> Convert(List<PointLatLng> points)
        {
            List<PointDoubleData> converted = new List<PointDoubleData>();
            foreach (PointLatLng point in points)
            {
                converted.Add(new PointDoubleData(point.Lat, point.Lng));
            }

            return converted;
        }

        /// <summary>
        /// True if the route contains no points, else false.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return isEmpty;
            }
            private set
            {
                isEmpty = value;
            }
        }

        /// <summary>
        /// A RouteData with no points and IsEmpty set to true.
        /// </summary>
        public static RouteData Empty
        {
            // Builds a new instance on every read, so two reads are never the same object.
            get { return new RouteData(new List<PointDoubleData>(), true); }
        }

        /// <summary>
        /// Returns the first point in the route.
        /// </summary>
        public PointDoubleData FirstPoint
        {
            get
            {
                // An empty route yields a Zero point whose IsEmpty is true rather than throwing,
                // so callers can test the point instead of the length.
                if (points.Length > 0) return points[0];
                return PointDoubleData.Zero;
            }
        }

        /// <summary>
        /// Returns the last point in the route.
        /// </summary>
        public PointDoubleData LastPoint
        {
            get
            {
                // With a single point, FirstPoint and LastPoint return the same object.
                if (points.Length > 0) return points[points.Length - 1];
                return PointDoubleData.Zero;
            }
        }
    }
}
