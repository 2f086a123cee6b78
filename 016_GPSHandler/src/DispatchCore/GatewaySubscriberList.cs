/*
 * Keeps, for each user, the latest status each gateway reported, and tells listeners when that
 * changes. Update files each status of a message under its gateway and raises OnStatusChange with
 * the names of all gateways now reporting that user. RemoveGateway strips one gateway's entries
 * from every user. It raises OnStatusRemove for users no gateway reports any more, and
 * OnStatusChange for the rest. The map is read and changed only under a lock on it, and events are
 * raised after the lock is released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TurboVUi;

namespace DispatchCore.Gateways
{
    /// <summary>
    /// gatewayNames is an array taken at the time of the change, listing every gateway that then
    /// reports the user.
    /// </summary>
    public delegate void OnGatewaySubscriberStatusChangeDel(UserAvailabilityStructV2 status, string[] gatewayNames);

    /// <summary>
    /// The subscriber statuses that the connected gateways report, by gateway name. A user stays in
    /// the list while at least one gateway reports it.
    /// </summary>
    public class GatewaySubscriberList
    {
        /// <summary>
        /// Outer key is the user, inner key the gateway name; a user is only added by Update with
        /// one entry, so present users have at least one gateway.
        /// </summary>
        private readonly UserHash<Dictionary<string, UserAvailabilityStructV2>> statuses = new UserHash<Dictionary<string, UserAvailabilityStructV2>>();

        public event OnGatewaySubscriberStatusChangeDel OnStatusChange;
        public event Action<User> OnStatusRemove;

        public GatewaySubscriberList()
        {
        }

        /// <summary>
        /// Takes a gateway's status message (TurboVUi_Gateway_Client.OnUserStatusChange).
        /// </summary>
        public void Update(string gatewayName, UserStatusChangeMsgV2 msg)
        {
            // Each status in the message raises its own event; an empty message raises none.
            foreach (UserAvailabilityStructV2 status in msg.status)
            {
                string[] gateways;
                lock (statuses)
                {
                    Dictionary<string, UserAvailabilityStructV2> byGateway = statuses[status.user];
                    // The hash yields null for a user not yet seen, so the first report creates
                    // that user's gateway map.
                    if (byGateway == null)
                    {
                        byGateway = new Dictionary<string, UserAvailabilityStructV2>();
                        statuses[status.user] = byGateway;
                    }
                    // A repeated report from the same gateway overwrites its earlier status for
                    // that user.
                    byGateway[gatewayName] = status;
                    // Copied inside the lock so the handler gets a list that later updates cannot
                    // change.
                    gateways = byGateway.Keys.ToArray();
                }
                if (OnStatusChange != null) OnStatusChange(status, gateways);
            }
        }

        /// <summary>
        /// Drops what a gateway reported (it was disconnected or removed): users no other gateway
        /// reports are removed, the others change to another gateway's status.
        /// </summary>
        public void RemoveGateway(string gatewayName)
        {
            List<User> removed = new List<User>();
            List<KeyValuePair<UserAvailabilityStructV2, string[]>> changed = new List<KeyValuePair<UserAvailabilityStructV2, string[]>>();
            lock (statuses)
            {
                foreach (KeyValuePair<User, Dictionary<string, UserAvailabilityStructV2>> pair in statuses)
                {
                    UserAvailabilityStructV2 status;
                    if (!pair.Value.TryGetValue(gatewayName, out status))
                    {
                        continue;
                    }
                    pair.Value.Remove(gatewayName);
                    if (pair.Value.Count == 0)
                    {
                        removed.Add(status.user);
                        statuses.Remove(pair.Key);
                    }
                    else
                    {
                        // With gateways A and B reporting a user, removing A leaves B, so the
                        // event carries B's status and ["B"].
                        changed.Add(new KeyValuePair<UserAvailabilityStructV2, string[]>(pair.Value.Values.First(), pair.Value.Keys.ToArray()));
                    }
                }
            }
            // Remaining-user changes are raised before removals.
            foreach (KeyValuePair<UserAvailabilityStructV2, string[]> change in changed)
            {
                if (OnStatusChange != null) OnStatusChange(change.Key, change.Value);
            }
            foreach (User user in removed)
            {
                if (OnStatusRemove != null) OnStatusRemove(user);
            }
        }
    }
}
