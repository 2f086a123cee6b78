/*
 * Keeps the latest GPS history events for each user, with all access to the table going through a
 * lock on it. Add appends an event to the user's list and trims the oldest entries beyond
 * numStatesToTrack. GetStatesFor and GetAllUsersStates copy the lists to arrays inside the lock,
 * so callers never hold a list that Add is changing. UserGPSState wraps one user's snapshot, and
 * TimestampGPSPoint carries a coordinate with a time and caller state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TurboVUi;

namespace GPSHandler
{
    public class UserGPSStateManager
    {
        /// <summary>
        /// With a limit of 1, each list holds only the newest event; Add drops index 0, the oldest,
        /// after appending.
        /// </summary>
        const int numStatesToTrack = 1;

        readonly UserHash<List<GPSHistoryEventV2>> states;

        public UserGPSStateManager()
        {
            states = new UserHash<List<GPSHistoryEventV2>>();
        }

        public void Add(GPSHistoryEventV2 gpsEvent)
        {
            User user;
            List<GPSHistoryEventV2> stateOfUser;
            lock (states)
            {
                user = gpsEvent.user;
                // A null from the table means the user has no list yet. The list is created and
                // stored under the same lock, so two threads cannot each create one.
                stateOfUser = states[user];
                

                //Check that our states is initialized:
                if (stateOfUser == null)
                {
                    stateOfUser = new List<GPSHistoryEventV2>();
                    states[user] = stateOfUser;
                }



                //Add to our state, making sure it isn't too large:
                stateOfUser.Add(gpsEvent);
                if (stateOfUser.Count > numStatesToTrack)
                {
                    stateOfUser.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Returns a copy of the user's events, oldest first, or null for a user never added.
        /// </summary>
        public GPSHistoryEventV2[] GetStatesFor(User user)
        {
            List<GPSHistoryEventV2> data;

            lock (states)
            {
                data = states[user];

                if (data == null)
                {
                    return null;
                }
                else
                {
                    return data.ToArray();
                }
            }
        }

        public UserGPSState[] GetAllUsersStates()
        {
            List<UserGPSState> dataList = new List<UserGPSState>();

            lock (states)
            {
                User[] currUsers = states.GetAllUsers();
                foreach (User user in currUsers)
                {
                    List<GPSHistoryEventV2> data = states[user];
                    // Lists are created only inside Add, which appends an event to them at once,
                    // so each snapshot holds at least one event.
                    dataList.Add(new UserGPSState(user, data.ToArray()));
                }
            }

            return dataList.ToArray();
        }
    }

    public class UserGPSState
    {
        public User User { get; private set; }
        public GPSHistoryEventV2[] States { get; private set; }

        /// <summary>
        /// The last element of States. An empty array makes this throw IndexOutOfRangeException,
        /// but arrays from GetAllUsersStates are never empty.
        /// </summary>
        public GPSHistoryEventV2 MostRecentState
        {
            get
            {
                return this.States[States.Length - 1];
            }
        }

        public UserGPSState(User user, GPSHistoryEventV2[] states)
        {
            this.User = user;
            this.States = states;
        }
    }

    public class TimestampGPSPoint
    {
        public object State { get; set; }
        public GMap.NET.PointLatLng Point { get; private set; }
        public DateTime TimeStamp { get; private set; }

        /// <summary>
        /// Both constructors funnel into the coordinate overload, which builds a new PointLatLng.
        /// </summary>
        public TimestampGPSPoint(GMap.NET.PointLatLng point, DateTime timestamp, object state)
            : this(point.Lat, point.Lng, timestamp, state)
        {
        }

        public TimestampGPSPoint(double lat, double lng, DateTime timestamp, object state)
        {
            this.Point = new GMap.NET.PointLatLng(lat, lng);
            this.TimeStamp = timestamp;
            this.State = state;
        }

        /// <summary>
        /// Copies the point and timestamp; State is an object reference, so the copy shares it with
        /// the source.
        /// </summary>
        public TimestampGPSPoint(TimestampGPSPoint point)
            : this(point.Point, point.TimeStamp, point.State)
        {
        }

        /// <summary>
        /// Equality looks at Point only: two samples at the same coordinates but with different
        /// times or states compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is TimestampGPSPoint)
            {
                TimestampGPSPoint tsgpsP = (TimestampGPSPoint)obj;
                if (tsgpsP.Point.Equals(this.Point))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
