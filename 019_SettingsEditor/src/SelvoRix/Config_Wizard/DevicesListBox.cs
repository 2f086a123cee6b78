/*
 * Shows the console's gateways in a checked list box and reports check changes through
 * OnDeviceListSelectionChanged. In single mode checking one item unchecks the others. The updating
 * flag marks changes the control makes itself, so its ItemCheck handler ignores them and no event
 * goes out for them. ClientManager fills the list and SelectedClients reads or sets the checks.
 */
using System.Linq;
using System.Windows.Forms;
using TurboVUi;

namespace SelvoRix.Config_Wizard
{
    public enum DeviceListSelectionMode { single, multi };
    public delegate void OnDeviceListSelectionChangedDel();

    /// <summary>
    /// The console's gateways as a checked list; the checked ones are SelectedClients.
    /// </summary>
    public class DevicesListBox : UserControl
    {
        private readonly CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private IClientManagerReadOnlyInterface clientManager;
        /// <summary>
        /// True while the control changes checks itself; the ItemCheck handler then does nothing.
        /// </summary>
        private bool updating;

        public event OnDeviceListSelectionChangedDel OnDeviceListSelectionChanged;

        public DevicesListBox()
        {
            Controls.Add(list);
            list.ItemCheck += (s, e) =>
            {
                if (updating) return;
                // SetItemChecked raises ItemCheck again, so updating is set first to keep the
                // handler from running for each unchecked item.
                if (SelectionMode == DeviceListSelectionMode.single && e.NewValue == CheckState.Checked)
                {
                    updating = true;
                    // CheckedIndices changes as items are unchecked, so it is copied to an array
                    // before the loop.
                    foreach (int i in list.CheckedIndices.Cast<int>().ToArray()) if (i != e.Index) list.SetItemChecked(i, false);
                    updating = false;
                }
                BeginInvokeChanged();
            };
        }

        private void BeginInvokeChanged()
        {
            // ItemCheck comes before the check state changes; the event goes out after it.
            if (IsHandleCreated) BeginInvoke((MethodInvoker)RaiseChanged);
            else RaiseChanged();
        }

        private void RaiseChanged()
        {
            if (OnDeviceListSelectionChanged != null) OnDeviceListSelectionChanged();
        }

        public IClientManagerReadOnlyInterface ClientManager
        {
            get { return clientManager; }
            set
            {
                clientManager = value;
                list.Items.Clear();
                // Only a ClientManagerReadOnly supplies AllClients; with any other implementation,
                // or null, the list stays empty.
                ClientManagerReadOnly all = value as ClientManagerReadOnly;
                if (all != null) foreach (TurboVUi_Gateway_Client c in all.AllClients) list.Items.Add(new ClientItem(c));
            }
        }

        public bool EnableUpdates { get; set; }
        public bool ShowGatewayOptions { get; set; }
        public bool EditGatewayOptions { get; set; }
        public DeviceListSelectionMode SelectionMode { get; set; }

        public TurboVUi_Gateway_Client[] SelectedClients
        {
            // Read in list order from the checked items.
            get { return list.CheckedItems.Cast<ClientItem>().Select(i => i.Client).ToArray(); }
            set
            {
                // Clears all checks, then checks each given client, with no change event; null
                // checks nothing.
                updating = true;
                for (int i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, false);
                foreach (TurboVUi_Gateway_Client c in value ?? new TurboVUi_Gateway_Client[0])
                {
                    // Finds the client by comparing with ==; a client not in the list is added and
                    // then checked.
                    int index = list.Items.Cast<ClientItem>().ToList().FindIndex(it => it.Client == c);
                    if (index < 0) index = list.Items.Add(new ClientItem(c));
                    list.SetItemChecked(index, true);
                }
                updating = false;
            }
        }

        private class ClientItem
        {
            public readonly TurboVUi_Gateway_Client Client;
            public ClientItem(TurboVUi_Gateway_Client client) { Client = client; }
            public override string ToString()
            {
                // Shows "name (host)", or the host alone when the gateway has no name.
                return string.IsNullOrEmpty(Client.GatewayName) ? Client.Host.ToString() : Client.GatewayName + " (" + Client.Host + ")";
            }
        }
    }
}
