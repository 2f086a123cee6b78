using System;
using TurboVUi;

namespace GPSHandler
{
    /// <summary>
    /// Represents the status of the user and their address they are last reported to be at.
    /// </summary>
    public class SubscriberGPSStatus
    {
        /// <summary>
        /// The idle time of the user while they have been within a radius of the last non discarded gps event
        /// </summary>
        private TimeSpan idleTime;
        /// <summary>
        /// The last gps event that was kept
        /// </summary>
        private GPSHistoryEventV2 lastGPSEvent;
        private Address address;
        /// <summary>
        /// Filter that is used to determine of a point should be considered movement or discarded
        /// </summary>
        private IGPSPointFilter gpsPointFilter;

        /// <summary>
        /// Creates a new instance with an empty address and zero idle time.
        /// </summary>
        /// <param name="evt">The gps information the user has reported</param>
        public SubscriberGPSStatus(GPSHistoryEventV2 evt, IGPSPointFilter pointFilter)
        {
            if (evt == null) throw new ArgumentNullException("GPSHistoryEvent cannot be null");
            if (pointFilter == null) throw new ArgumentNullException("Point filter cannot be null");
            this.gpsPointFilter = pointFilter;
            this.Address = new Address();
            this.idleTime = TimeSpan.Zero;
            this.lastGPSEvent = null;
            this.lastGPSEvent = evt;
        }

        public Address Address
        {
            get { return this.address; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("Address cannot be null");
                this.address = value;
            }
        }

        public User User
        {
            get
            {
                return lastGPSEvent.user;
            }
        }

        public TimeSpan StoppedFor
        {
            get
            {
                // Measured from the last kept event to now, not taken from idleTime. A kept event
                // stamped in the future gives zero.
                TimeSpan timeSince = DateTime.UtcNow - lastGPSEvent.timestamp;
                if (timeSince > TimeSpan.Zero)
                {
                    return timeSince;
                }
                return TimeSpan.Zero;
            }
        }

        public float Lat
        {
            get { return this.lastGPSEvent.lat; }
        }

        public float Lon
        {
            get { return this.lastGPSEvent.lon; }
        }
        /// <summary>
        /// Kilometers per hour
        /// </summary>
        public double SpeedKph { get; private set; }

        /// <summary>
        /// Uses the set gpsPointFilter to determine if the event should be considered movement
        /// </summary>
        /// <param name="evt"></param>
        /// <returns></returns>
        private bool ConsiderEventMovement(GPSHistoryEventV2 evt)
        {
            // Compares against the last kept event, not the previous report, so small steps add up
            // until one passes the filter.
            return !gpsPointFilter.DiscardPoint(evt.lat, evt.lon, lastGPSEvent.lat, lastGPSEvent.lon, evt.speed);
        }

        /// <summary>
        /// Turns true on the first discarded point whose timestamp is later than the kept event.
        /// </summary>
        public bool IsStopped { get { return this.idleTime > TimeSpan.Zero; } }

        /// <summary>
        /// Updates the time stopped and the address if the last event is not discarded
        /// </summary>
        /// <param name="evt"></param>
        public void UpdateStatus(GPSHistoryEventV2 evt)
        {
            // If the point is discarded then it is not considered movement
            if (!ConsiderEventMovement(evt))
            {
                // Update idle time
                TimeSpan timeSinceLastEvt = evt.timestamp - lastGPSEvent.timestamp;
                // Points with the same or an earlier timestamp add no idle time.
                if (timeSinceLastEvt > TimeSpan.Zero)
                {
                    this.idleTime = this.idleTime.Add(timeSinceLastEvt);
                }
            }
            else // We are moving, the address has to be resolved again
            {
                this.Address = new Address();
                this.idleTime = TimeSpan.Zero;
                this.lastGPSEvent = evt;
            }
            // Updated from every event, including discarded ones, so speed can change while
            // position and address stay fixed.
            this.SpeedKph = evt.speed;
        }
    }
}
