/*
 * Map-positioned history event that pairs a HistoryEventV2 with a UTC time and a PointLatLng.
 * Instances order by Timestamp alone, which lets RouteSegment keep them in a SortedList and
 * interpolate them along a route. Each position setter raises OnPositionChanged with the point
 * before and after the change, while the constructor writes the point field directly and raises
 * nothing.
 */
using System;
using GMap;
using GMap.NET;
using TurboVUi;

namespace GPSHandler
{
    public class GPSPositionedHistoryEvent : IComparable<GPSPositionedHistoryEvent>
    {
        DateTime timestamp;
        PointLatLng point;
        HistoryEventV2 state;

        /// <summary>
        /// Handlers receive the old point and then the new one; the event is raised once per Lat,
        /// Lng or Point assignment, even when the value is unchanged.
        /// </summary>
        public event PositionChanged OnPositionChanged;

        public DateTime Timestamp
        {
            get
            {
                return timestamp;
            }
            set
            {
                // Only the UTC kind is accepted, and because the constructor assigns through this
                // setter, a Local or Unspecified time makes construction fail as well.
                if (value.Kind != System.DateTimeKind.Utc)
                {
                    throw new ArgumentException("DateTime Kind was not UTC.");
                }
                timestamp = value;
            }
        }

        public HistoryEventV2 State
        {
            get { return state; }
            set { state = value; }
        }

        public double Lat
        {
            get
            {
                return this.point.Lat;
            }
            set
            {
                // PointLatLng is a struct, so this keeps a separate copy of the position as it was
                // before the change.
                PointLatLng oldPoint = point;
                this.point.Lat = value;
                if (OnPositionChanged != null)
                {
                    OnPositionChanged(oldPoint, Point);
                }
            }
        }

        public double Lng
        {
            get
            {
                return this.point.Lng;
            }
            set
            {
                PointLatLng oldPoint = point;
                this.point.Lng = value;
                if (OnPositionChanged != null)
                {
                    OnPositionChanged(oldPoint, Point);
                }
            }
        }
        public PointLatLng Point
        {
            get
            {
                return this.point;
            }
            set
            {
                PointLatLng oldPoint = point;
                point = value;
                if (OnPositionChanged != null)
                {                    
                    OnPositionChanged(oldPoint, Point);
                }
            }
        }

        public GPSPositionedHistoryEvent(DateTime time, HistoryEventV2 state, PointLatLng point)
        {
            Timestamp = time;
            State = state;
            this.point = point;            
        }

        /// <summary>
        /// Gives a 'relative' position of this state positioned on
        /// the (x,y) axis. Used to re-position this state when
        /// necessary (e.g. when a temporal correction is made
        /// to this state).
        /// </summary>
        /// <param name="x">The longitudinal position of this state on the map</param>
        /// <param name="y">The latitudinal position of this state on the map</param>
        public virtual void PositionState(double x, double y)
        {
        }
       

        /// <summary>
        /// Only timestamps are compared, so two events at the same instant return 0 and count as
        /// the same key in a sorted collection.
        /// </summary>
        public int CompareTo(GPSPositionedHistoryEvent other)
        {
            if (Timestamp < other.Timestamp)
            {
                return -1;
            }
            else if (Timestamp > other.Timestamp)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }  
    }
}
