/*
 * Keeps one status record per subscriber from the gateway subscriber list's events and republishes
 * each change or removal to its own listeners. A gateway change creates the record on first sight
 * and overwrites availability, position, speed, time and gateway names. It leaves the emergency,
 * call alert, receiving and transmitting flags untouched; UpdateStatus changes those. Every access
 * to the table is under its lock, and the events are raised after the lock is released.
 * EmptyUserProvider has no subscribers. AllUsersProvider passes calls and event subscriptions
 * straight through to the list and derives the group order from the gateway names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DispatchCore.Gateways;
using TurboVUi;

namespace DispatchCore.UserManager
{
    public delegate void OnDispatchSubscriberStatusChangeDel(DispatchSubscriberStatus status);
    public delegate void OnDispatchSubscriberStatusRemoveDel(User user);

    /// <summary>
    /// The console's view of every subscriber the gateways report.
    /// </summary>
    public class DispatchSubscriberStatus
    {
        public DispatchSubscriberStatus(User user)
        {
            User = user;
            // An empty array rather than null lets GroupNames be flattened without checks.
            GroupNames = new string[0];
        }

        public User User { get; private set; }
        public bool IsAvailable { get; set; }
        public DateTime LastUpdated { get; set; }
        public float Latitude { get; set; }
        public float Longitude { get; set; }
        public float Speed { get; set; }
        /// <summary>
        /// The gateways that report this subscriber; the subscriber list shows a tab for each.
        /// </summary>
        public string[] GroupNames { get; set; }
        public bool HasEmergency { get; set; }
        public bool HasCallAlert { get; set; }
        public bool IsReceiving { get; set; }
        public bool IsTransmitting { get; set; }
    }

    public class DispatchSubscriberList
    {
        private readonly UserHash<DispatchSubscriberStatus> statuses = new UserHash<DispatchSubscriberStatus>();

        public event OnDispatchSubscriberStatusChangeDel OnStatusChange;
        public event OnDispatchSubscriberStatusRemoveDel OnStatusRemove;

        public DispatchSubscriberList(GatewaySubscriberList gatewaySubscribers)
        {
            gatewaySubscribers.OnStatusChange += new OnGatewaySubscriberStatusChangeDel(gatewaySubscribers_OnStatusChange);
            gatewaySubscribers.OnStatusRemove += new Action<User>(gatewaySubscribers_OnStatusRemove);
        }

        private void gatewaySubscribers_OnStatusChange(UserAvailabilityStructV2 gatewayStatus, string[] gatewayNames)
        {
            DispatchSubscriberStatus status;
            lock (statuses)
            {
                // A null result marks the first report for this user, which creates the record.
                status = statuses[gatewayStatus.user];
                if (status == null)
                {
                    status = new DispatchSubscriberStatus(gatewayStatus.user);
                    statuses[gatewayStatus.user] = status;
                }
                // The stored record keeps the User object from the first report, so only its name
                // is refreshed from later reports.
                status.User.name = gatewayStatus.user.name;
                // Any status other than AVAILABLE counts as unavailable.
                status.IsAvailable = gatewayStatus.status == USER_AVAILABILITY_STATUS.AVAILABLE;
                status.LastUpdated = gatewayStatus.lastUpdated;
                status.Latitude = gatewayStatus.latitude;
                status.Longitude = gatewayStatus.longitude;
                status.Speed = gatewayStatus.speed;
                status.GroupNames = gatewayNames;
            }
            // Listeners get the live record, not a copy, so later reports change the same object.
            if (OnStatusChange != null) OnStatusChange(status);
        }

        private void gatewaySubscribers_OnStatusRemove(User user)
        {
            lock (statuses)
            {
                statuses.Remove(user);
            }
            if (OnStatusRemove != null) OnStatusRemove(user);
        }

        /// <summary>
        /// Changes the console's state of a subscriber the gateways report (receiving,
        /// transmitting, alerts) and raises OnStatusChange.
        /// </summary>
        public void UpdateStatus(User user, Action<DispatchSubscriberStatus> change)
        {
            DispatchSubscriberStatus status = GetUserStatus(user);
            if (status != null)
            {
                lock (statuses)
                {
                    // The change runs under the lock so it cannot interleave with a gateway update
                    // of the same record. A user with no record is skipped, and no event is
                    // raised.
                    change(status);
                }
                if (OnStatusChange != null) OnStatusChange(status);
            }
        }

        /// <summary>
        /// Null for a subscriber no gateway reports.
        /// </summary>
        public DispatchSubscriberStatus GetUserStatus(User user)
        {
            lock (statuses)
            {
                return statuses[user];
            }
        }

        public DispatchSubscriberStatus[] GetAllUserStatuses()
        {
            lock (statuses)
            {
                return statuses.GetValues();
            }
        }
    }

    /// <summary>
    /// The subscribers a subscriber list shows.
    /// </summary>
    public interface IUserProvider
    {
        event OnDispatchSubscriberStatusChangeDel OnStatusChange;
        event OnDispatchSubscriberStatusRemoveDel OnStatusRemove;
        IEnumerable<DispatchSubscriberStatus> GetAllUserStatus();
        DispatchSubscriberStatus GetUserStatus(User user);
        IEnumerable<string> GetGroupOrder();
    }

    public class EmptyUserProvider : IUserProvider
    {
        public event OnDispatchSubscriberStatusChangeDel OnStatusChange;
        public event OnDispatchSubscriberStatusRemoveDel OnStatusRemove;
        /// <summary>
        /// This provider never raises its events, and every query returns an empty result or null.
        /// </summary>
        public IEnumerable<DispatchSubscriberStatus> GetAllUserStatus() { return new DispatchSubscriberStatus[0]; }
        public DispatchSubscriberStatus GetUserStatus(User user) { return null; }
        public IEnumerable<string> GetGroupOrder() { return new string[0]; }
    }

    /// <summary>
    /// Every subscriber of a DispatchSubscriberList, with its gateways as groups in the order they
    /// were first seen.
    /// </summary>
    public class AllUsersProvider : IUserProvider
    {
        private readonly DispatchSubscriberList list;

        public AllUsersProvider(DispatchSubscriberList list)
        {
            this.list = list;
        }

        /// <summary>
        /// Handlers go straight onto the list's own event, so the provider holds no handlers itself
        /// and removing through it works.
        /// </summary>
        public event OnDispatchSubscriberStatusChangeDel OnStatusChange
        {
            add { list.OnStatusChange += value; }
            remove { list.OnStatusChange -= value; }
        }

        public event OnDispatchSubscriberStatusRemoveDel OnStatusRemove
        {
            add { list.OnStatusRemove += value; }
            remove { list.OnStatusRemove -= value; }
        }

        public IEnumerable<DispatchSubscriberStatus> GetAllUserStatus() { return list.GetAllUserStatuses(); }
        public DispatchSubscriberStatus GetUserStatus(User user) { return list.GetUserStatus(user); }
        /// <summary>
        /// Groups appear in the order their first subscriber is met: subscribers with groups [G1,
        /// G2] and [G2, G3] give G1, G2, G3.
        /// </summary>
        public IEnumerable<string> GetGroupOrder() { return list.GetAllUserStatuses().SelectMany(s => s.GroupNames).Distinct().ToArray(); }
    }
}
