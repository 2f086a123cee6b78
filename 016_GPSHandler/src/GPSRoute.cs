using System;
using System.Collections.Generic;

namespace GPSHandler
{
    /// <summary>
    /// A route that a mobile subscriber took over a period of time.
    /// </summary>
    public class GPSRoute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GPSRoute"/> class.
        /// </summary>
        /// <param name="points">The points.</param>
        /// <exception cref="System.ArgumentNullException">The points that make up a route cannot be null.</exception>
        public GPSRoute(List<TimestampGPSPoint> points)
        {
            if (points == null)
            {
                throw new ArgumentNullException("Points cannot be null.");
            }
            this.Points = points;
        }

        /// <summary>
        /// Returns the first point recorded
        /// </summary>
        public TimestampGPSPoint StartPoint
        {
            get
            {
                // An empty route yields null for both end points and both dates.
                if (Points.Count > 0)
                {
                    // Start and end come from list position, not timestamp, so Points must be kept
                    // in time order.
                    return Points[0];
                }
                return null;
            }
        }

        public DateTime? RouteBeganDateTime
        {
            get
            {
                TimestampGPSPoint startPoint = StartPoint;
                if (startPoint != null)
                {
                    return startPoint.TimeStamp;
                }
                return null;
            }
        }

        public DateTime? RouteEndDateTime
        {
            get
            {
                TimestampGPSPoint endPoint = EndPoint;
                if (endPoint != null)
                {
                    return endPoint.TimeStamp;
                }
                return null;
            }
        }
        /// <summary>
        /// Returns the last point recorded
        /// </summary>
        public TimestampGPSPoint EndPoint
        {
            get
            {
                if (Points.Count > 0)
                {
                    return Points[Points.Count - 1];
                }
                return null;
            }
        }
        public List<TimestampGPSPoint> Points { get; set; }

        /// <summary>
        /// The total distance of the route in km
        /// </summary>
        public double DistanceInKm { get; set; }
    }
}
