/*
 * Gives the action wizard a narrow read-only view of the gateway clients. ClientManagerReadOnly
 * forwards address lookups to a ClientManager and maps clients to their Host endpoints.
 */
using System.Collections.Generic;
using System.Linq;
using TurboVUi;

namespace SelvoRix
{
    /// <summary>
    /// The gateway connections as the action wizard reads them.
    /// </summary>
    public interface IClientManagerReadOnlyInterface
    {
        TurboVUi_Gateway_Client[] FindClientsByAddress(string[] addresses);
        IEnumerable<TurboVUiEndPoint> GetClientAddresses(TurboVUi_Gateway_Client[] clients);
    }

    /// <summary>
    /// The console's ClientManager (007) seen through IClientManagerReadOnlyInterface.
    /// </summary>
    public class ClientManagerReadOnly : IClientManagerReadOnlyInterface
    {
        private readonly ClientManager manager;

        public ClientManagerReadOnly(ClientManager manager)
        {
            this.manager = manager;
        }

        /// <summary>
        /// This property is not part of the interface, so only callers holding the concrete type
        /// can use it.
        /// </summary>
        public TurboVUi_Gateway_Client[] AllClients
        {
            get { return manager.GetAllClients(); }
        }

        public TurboVUi_Gateway_Client[] FindClientsByAddress(string[] addresses)
        {
            return manager.FindClientsByAddress(addresses);
        }

        public IEnumerable<TurboVUiEndPoint> GetClientAddresses(TurboVUi_Gateway_Client[] clients)
        {
            // Uses only the given clients, not the manager. The projection is deferred until it is
            // enumerated, and a null array throws ArgumentNullException at once.
            return clients.Select(c => c.Host);
        }
    }
}
