using System;
using System.Collections.Generic;
using System.Linq;
using TurboVUi;

namespace GPSHandler
{
    /// <summary>
    /// Object that keeps track of the visibility of a group of users.
    /// 
    /// Alerts on changes in visibility.
    /// </summary>
    public class SubscriberGPSVisibilityManager
    {
        public event EventHandler<GPSVisibleChangedEvent> OnGPSVisibilityChanged;

        private readonly UserHash<bool> visibilityMap;

        public SubscriberGPSVisibilityManager(IEnumerable<User> userListToBeVisible)
        {
            this.visibilityMap = new UserHash<bool>();
            // Runs inside the constructor, so no handler can be subscribed yet and these first
            // assignments raise no events.
            this.SetVisibilityForRange(userListToBeVisible, true);
        }

        /// <summary>
        /// Clears the visibility map
        /// </summary>
        public void Clear()
        {
            lock (visibilityMap)
            {
                // Raises no visibility events. After this, every user reads as not visible.
                visibilityMap.Clear();
            }
        }

        /// <summary>
        /// Gets the current visible state of all subscribers 
        /// </summary>
        /// <returns></returns>
        public IEnumerable<UserVisiblity> GetVisibility()
        {
            List<UserVisiblity> visibiltyList = new List<UserVisiblity>();
            lock (visibilityMap)
            {
                // A copy is taken under the lock, so later changes do not affect the returned
                // list.
                return this.visibilityMap.GetAllUsers().Select(s => new UserVisiblity(s, visibilityMap[s])).ToArray();
            }
        }

        /// <summary>
        /// Gets a list of all the subscribers that are visible
        /// </summary>
        /// <returns></returns>
        public IEnumerable<User> GetVisibleUsers()
        {
            User[] visibleSubscribers = this.visibilityMap.GetAllUsers().Where(u => this.IsVisible(u)).ToArray();
            return visibleSubscribers;
        }

        /// <summary>
        /// Gets the current visibility for a subscriber
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public bool IsVisible(User user)
        {
            lock (visibilityMap)
            {
                // Group users always report false, even if stored as visible. Unknown users also
                // report false.
                if (visibilityMap.ContainsKey(user) && !user.isGroup)
                {
                    return visibilityMap[user];
                }
                return false;
            }
        }

        /// <summary>
        /// Sets the visibility for a range of subscribers
        /// </summary>
        /// <param name="users"></param>
        /// <param name="visible"></param>
        public void SetVisibilityForRange(IEnumerable<User> users, bool visible)
        {
            foreach (User u in users)
            {
                this.SetVisibilityFor(u, visible);
            }
        }

        /// <summary>
        /// Sets the visibility of a single subscriber
        /// </summary>
        /// <param name="user"></param>
        /// <param name="visible"></param>
        public void SetVisibilityFor(User user, bool visible)
        {
            bool? oldVisibility = null;
            lock (visibilityMap)
            {                
                if (visibilityMap.ContainsKey(user))
                {
                    oldVisibility = visibilityMap[user];
                }
                visibilityMap[user] = visible;
            }
            // The first assignment for a user always raises the event, whatever the value.
            // Repeating the current value raises nothing.
            if (oldVisibility == null || oldVisibility.Value != visible)
            {
                // Raised outside the lock, one event per changed user, so a range update can raise
                // several.
                if (this.OnGPSVisibilityChanged != null)
                {
                    OnGPSVisibilityChanged(this, new GPSVisibleChangedEvent(user, visible));
                }
            }
        }
    }

    public class GPSVisibleChangedEvent : EventArgs
    {
        public GPSVisibleChangedEvent(User user, bool visible)
        {
            this.User = user;
            this.Visible = visible;
        }

        public User User { get; private set; }
        public bool Visible { get; private set; }
    }

    public class UserVisiblity
    {
        public User User { get; private set; }
        public bool Visible { get; private set; }
        public UserVisiblity(User user, bool visible)
        {
            this.User = user;
            this.Visible = visible;
        }
    }
}
