/*
 * Keeps the holders in one list under a lock; every lookup works on an array copied under that
 * lock, so callers iterate without holding it.
 */
using System.Collections.Generic;
using System.Linq;
using TurboVUi;

namespace GatewayManager
{
    public interface IClientManagerReadOnlyInterface
    {
        SelvoRix.ClientHolder GetClientHolder(TurboVUi_Gateway_Client client);
    }
}

namespace SelvoRix
{
    /// <summary>
    /// The console's gateway connections in the settings' order. Only the first
    /// MaximumAllowedConnections (the licence's; 0 for no limit) may connect.
    /// </summary>
    public class ClientManager : GatewayManager.IClientManagerReadOnlyInterface
    {
        private readonly List<ClientHolder> holders = new List<ClientHolder>();

        public ClientManager(int maximumAllowedConnections)
        {
            MaximumAllowedConnections = maximumAllowedConnections;
        }

        public int MaximumAllowedConnections { get; private set; }

        public void Add(ClientHolder holder)
        {
            lock (holders)
            {
                holders.Add(holder);
                // The count after the add is the holder's 1-based position: with a limit of 2, the
                // third holder gets 3 > 2 and may not connect; a limit of 0 or below allows all.
                holder.AllowToConnect = MaximumAllowedConnections <= 0 || holders.Count <= MaximumAllowedConnections;
            }
        }

        public ClientHolder[] GetAllClientHolders()
        {
            lock (holders)
            {
                return holders.ToArray();
            }
        }

        public TurboVUi_Gateway_Client[] GetAllClients()
        {
            return GetAllClientHolders().Select(h => h.Client).ToArray();
        }

        public ClientHolder GetClientHolder(TurboVUi_Gateway_Client client)
        {
            // Matches by client reference; a client that no holder owns gives null.
            return GetAllClientHolders().FirstOrDefault(h => h.Client == client);
        }

        /// <summary>
        /// The clients of the gateways at these addresses ("ip" or "ip:port").
        /// </summary>
        public TurboVUi_Gateway_Client[] FindClientsByAddress(string[] addresses)
        {
            TurboVUiEndPoint[] endPoints = addresses.Select(TurboVUiEndPoint.Parse).ToArray();
            // Each address is parsed once; results keep the holders' order, and addresses that
            // match no holder's Addr add nothing.
            return GetAllClientHolders().Where(h => endPoints.Any(e => e.IsEqualTo(h.Addr))).Select(h => h.Client).ToArray();
        }
    }
}
