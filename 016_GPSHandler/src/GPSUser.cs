/*
 * Wraps a User with that user's RoutePath, latest GPS fix, GPS freshness status, and active and
 * inactive images. The constructor subscribes to the RoutePath's route and history-event
 * notifications, and each handler re-raises them through this object's own events with the GPSUser
 * as sender in place of the RoutePath. Setting MostRecentPoint to a non-null fix marks the status
 * FRESH, and OnGPSFrequencyChanged fires only when the status value actually changes. Equality,
 * hashing and ToString all go through the wrapped User.
 */
using System;
using GMap.NET.MapProviders;
using GMap.NET;
using System.Drawing;
using TurboVUi;

namespace GPSHandler
{
    public class GPSUser
    {

        /// <summary>
        /// Route history whose events are forwarded; it is set once in the constructor and cannot
        /// be replaced, since RouteHistory has only a getter.
        /// </summary>
        private RoutePath routeHistory;

        public event UserGPSRouteAdded OnUserGPSRouteAdded;
        public event UserGPSRouteRemoved OnUserGPSRouteRemoved;
        public event UserGPSRouteModified OnUserGPSRouteModified;
        public event UserHistoryEventAdded OnUserHistoryEventAdded;
        public event UserHistoryEventRemoved OnUserHistoryEventRemoved;
        public event GPSFrequencyChanged OnGPSFrequencyChanged;

        private GPSFrequency gpsFrequency;

        private User user;
        //Contains most recent known GPS Point
        TimestampGPSPoint gpsPoint;
        private Bitmap activeImage;
        private Bitmap inactiveImage;

        /// <summary>
        /// Creates a new GPSUser for the specified User. The
        /// GPS route is tracked over the specified number of minutes.
        /// </summary>
        /// <param name="user">The user for whom to track the GPS route</param>
        /// <param name="minutesToTrackPoints">The number of minutes to track routes for</param>
        public GPSUser(User user, double minutesToTrackPoints)
            :this(user, new RoutePath(minutesToTrackPoints))
        {
            // Runs after the chained constructor, so the RoutePath is already checked and
            // subscribed when the minutes are set again here.
            routeHistory.MinutesToTrackRoutes = minutesToTrackPoints;
        }

        /// <summary>
        /// Creates a new GPSUser for the specified User. The
        /// specified RoutePath is used to calculate the GPS
        /// route history for this user.
        /// </summary>
        /// <param name="user">The user for whom to track GPS routes.</param>
        /// <param name="routeHistory">The route history for the specified user.</param>
        public GPSUser(User user, RoutePath routeHistory)
        {
            // Both checks run before any field is assigned or any subscription is made.
            if (user == null)
            {
                throw new ArgumentNullException("User cannot be null.");
            }
            if (routeHistory == null)
            {
                throw new ArgumentNullException("RoutePath cannot be null.");
            }

            // Assigned through the User property, which repeats the null check.
            this.User = user;
            this.routeHistory = routeHistory;

            // Set through the property, but no handler can be attached to OnGPSFrequencyChanged
            // yet inside the constructor, so no event is raised here.
            GPSFrequencyStatus = GPSFrequency.UNKNOWN;

            // The RoutePath holds delegates to this GPSUser, so it keeps the wrapper reachable for
            // as long as the path itself is.
            this.routeHistory.OnGPSRouteAdded += new GPSRouteAdded(routeHistory_OnGPSRouteAdded);
            this.routeHistory.OnGPSRouteRemoved += new GPSRouteRemoved(routeHistory_OnGPSRouteRemoved);
            this.routeHistory.OnGPSRouteModified += new GPSRouteModified(routeHistory_OnGPSRouteModified);
            this.routeHistory.OnHistoryEventAdded += new HistoryEventAdded(routeHistory_OnHistoryEventAdded);
            this.routeHistory.OnHistoryEventRemoved += new HistoryEventRemoved(routeHistory_OnHistoryEventRemoved);
        }

        public GPSFrequency GPSFrequencyStatus
        {
            get
            {
                return gpsFrequency;
            }
            set
            {
                GPSFrequency oldGPSStatus = gpsFrequency;
                gpsFrequency = value;
                // Assigning the current value again raises nothing.
                if (gpsFrequency != oldGPSStatus &&
                    OnGPSFrequencyChanged != null)
                {
                    OnGPSFrequencyChanged(this);                    
                }
            }
        }

        public User User
        {
            get
            {
                return user;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("User must be non-null.");
                }
                user = value;
            }
        }
        /// <summary>
        /// Each forwarding handler drops the RoutePath sender and passes this GPSUser along with
        /// the original arguments.
        /// </summary>
        private void routeHistory_OnHistoryEventRemoved(RoutePath history, GPSPositionedHistoryEvent historyEvent)
        {
            if (OnUserHistoryEventRemoved != null)
            {
                OnUserHistoryEventRemoved(this, historyEvent);
            }
        }

        private void routeHistory_OnHistoryEventAdded(RoutePath history, GPSPositionedHistoryEvent historyEvent)
        {
            if (OnUserHistoryEventAdded != null)
            {
                OnUserHistoryEventAdded(this, historyEvent);
            }
        }

        private void routeHistory_OnGPSRouteModified(RoutePath history, GPSRoute oldRoute, GPSRoute newRoute)
        {
            if (OnUserGPSRouteModified != null)
            {
                OnUserGPSRouteModified(this, oldRoute, newRoute);
            }
        }

        private void routeHistory_OnGPSRouteRemoved(RoutePath history, GPSRoute route)
        {
            if (OnUserGPSRouteRemoved != null)
            {
                OnUserGPSRouteRemoved(this, route);
            }
        }

        private void routeHistory_OnGPSRouteAdded(RoutePath history, GPSRoute route)
        {
            if (OnUserGPSRouteAdded != null)
            {
                OnUserGPSRouteAdded(this, route);
            }
        }

        /// <summary>
        /// The route history (possibly modified to remove routes with overlapping
        /// time spans) of this user.
        /// </summary>
        public RoutePath RouteHistory
        {
            get
            {
                return routeHistory;
            }
        }

        /// <summary>
        /// The most recent GPS point from this user.
        /// </summary>
        public TimestampGPSPoint MostRecentPoint
        {
            get
            {
                return gpsPoint;
            }
            set
            {
                gpsPoint = value;
                // A null assignment clears the fix but leaves the status untouched.
                if (gpsPoint != null)
                {
                    GPSFrequencyStatus = GPSFrequency.FRESH;
                }
            }
        }
        public Bitmap ActiveImage
        {
            get { return activeImage; }
            set { activeImage = value; }
        }

        public Bitmap InactiveImage
        {
            get { return inactiveImage; }
            set { inactiveImage = value; }
        }
        public override string ToString()
        {
            return User.ToString();
        }

        /// <summary>
        /// The hash comes from the wrapped User, matching Equals, so wrappers of equal users hash
        /// alike.
        /// </summary>
        public override int GetHashCode()
        {
            return user.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a GPSUser, null included, is unequal; route history and
            // images play no part.
            GPSUser user2 = obj as GPSUser;
            if (user2 != null)
            {
                return this.user.Equals(user2.user);
            }
            return false;
        }
    }
}
