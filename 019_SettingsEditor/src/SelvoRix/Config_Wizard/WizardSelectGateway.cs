/*
 * A wizard page where the user chooses which gateways to use: the gateway assigned to the selected
 * subscriber, the channels selected on the dispatch screen, all channels, or a static list picked
 * in the device list box. The two-argument constructor loads the settings object into the radio
 * buttons and list and then attaches change handlers. After that, each radio change, list
 * selection change or ValidateWizardControl call runs UpdateChanges. UpdateChanges writes the mode
 * and the selected addresses back into the settings field and raises OnWizardFormChange with
 * whether the page is complete.
 */
using System.Windows.Forms;

namespace SelvoRix.Config_Wizard {
    public partial class WizardSelectGateway : UserControl, IWizardUserControl {
        WizardSelectGatewaySettings settings = new WizardSelectGatewaySettings();
        /// <summary>
        /// Stays null after the parameterless constructor. UpdateChanges and the
        /// DeviceListMutliSelect setter dereference it, so both rely on the two-argument
        /// constructor.
        /// </summary>
        IClientManagerReadOnlyInterface clientManager = null;

        public event OnWizardFormChangeDel OnWizardFormChange;

        public WizardSelectGateway() {
            InitializeComponent();

            // Locks the minimum to the designed size (354x224), so the page can grow but never
            // shrink below its layout.
            MinimumSize = Size;

            // All four options start enabled. The host can turn any of them off afterwards through
            // the Allow properties.
            AllowAllOption = true;
            AllowAssignedToUserOption = true;
            AllowSelectedGatewayOption = true;
            AllowStaticListOption = true;
        }

        public WizardSelectGateway(WizardSelectGatewaySettings settings, IClientManagerReadOnlyInterface clientManager)
            : this() {

            this.settings = settings;
            this.clientManager = clientManager;

            // These Checked assignments run before the handlers are attached, so restoring the
            // mode does not trigger UpdateChanges. The designer leaves assignedToUserOption
            // checked, so a mode that matches none of these branches keeps that choice.
            if(settings.SelectedGatewayMode == WizardSelectGatewayMode.CurrentlySelected) {
                selectedChansOption.Checked = true;
            } else if(settings.SelectedGatewayMode == WizardSelectGatewayMode.StaticList){
                setChannelsOption.Checked = true;
            } else if(settings.SelectedGatewayMode == WizardSelectGatewayMode.AssignedToUser){
                assignedToUserOption.Checked = true;
            } else if(settings.SelectedGatewayMode == WizardSelectGatewayMode.All){
                allChannels.Checked = true;
            }

            devicesListBox.ClientManager = clientManager;
            devicesListBox.EnableUpdates = true;
            // Restores the saved static list by looking up its addresses. This also happens before
            // the selection handler is hooked.
            devicesListBox.SelectedClients = clientManager.FindClientsByAddress(settings.StaticGatewayList);
            devicesListBox.OnDeviceListSelectionChanged += new OnDeviceListSelectionChangedDel(devicesListBox1_OnDeviceListSelectionChanged);
            selectedChansOption.CheckedChanged += new System.EventHandler(kryptonRadioButton_CheckedChanged);
            setChannelsOption.CheckedChanged += new System.EventHandler(kryptonRadioButton_CheckedChanged);
            assignedToUserOption.CheckedChanged += new System.EventHandler(kryptonRadioButton_CheckedChanged);
            allChannels.CheckedChanged += new System.EventHandler(kryptonRadioButton_CheckedChanged);

            // One direct call sets the list's enabled state and writes the settings back. A
            // subscriber added after construction gets no event until the next change or a
            // ValidateWizardControl call.
            kryptonRadioButton_CheckedChanged(null, null);
        }

        public string GetWizardTitleText() {
            return "Select Gateway(s) to Use";
        }

        public System.Drawing.Image GetWizardTitleIcon() {
            return SettingsEditor.Properties.Resources.rss;
        }

        public WizardLayoutMode GetWizardLayoutMode() {
            return WizardLayoutMode.DockFull;
        }

        /// <summary>
        /// Each Allow property is simply the Enabled state of one radio button. UpdateChanges reads
        /// it back, so disabling an option that is still checked makes the page invalid.
        /// </summary>
        public bool AllowStaticListOption {
            get { return setChannelsOption.Enabled; }
            set { setChannelsOption.Enabled = value; }
        }

        public bool AllowSelectedGatewayOption {
            get { return selectedChansOption.Enabled; }
            set { selectedChansOption.Enabled = value; }
        }

        public bool AllowAssignedToUserOption {
            get { return assignedToUserOption.Enabled; }
            set { assignedToUserOption.Enabled = value; }
        }

        public bool AllowAllOption {
            get { return allChannels.Enabled; }
            set { allChannels.Enabled = value; }
        }

        public bool DeviceListMutliSelect {
            get { return devicesListBox.SelectionMode == DeviceListSelectionMode.multi; }
            set {
                devicesListBox.SelectionMode = value ? DeviceListSelectionMode.multi : DeviceListSelectionMode.single;
                // Reselects from StaticGatewayList, which holds whatever UpdateChanges last wrote.
                devicesListBox.SelectedClients = clientManager.FindClientsByAddress(settings.StaticGatewayList);
            }
        }

        void devicesListBox1_OnDeviceListSelectionChanged() { UpdateChanges(); }
        void kryptonRadioButton_CheckedChanged(object sender, System.EventArgs e) {
            // The device list can be used only while the static-list option is checked.
            devicesListBox.Enabled = setChannelsOption.Checked;
            UpdateChanges();
        }

        public void ValidateWizardControl() { UpdateChanges(); }

        private void UpdateChanges() {
            // If no option is checked, the mode keeps its previous value and is validated as that
            // mode.
            if(selectedChansOption.Checked)
                settings.SelectedGatewayMode = WizardSelectGatewayMode.CurrentlySelected;
            else if (setChannelsOption.Checked)
                settings.SelectedGatewayMode = WizardSelectGatewayMode.StaticList;
            else if (assignedToUserOption.Checked)
                settings.SelectedGatewayMode = WizardSelectGatewayMode.AssignedToUser;
            else if (allChannels.Checked)
                settings.SelectedGatewayMode = WizardSelectGatewayMode.All;

            // The list is rebuilt from the list box selection in every mode, so StaticGatewayList
            // mirrors the list box even when another option is chosen.
            System.Collections.Generic.List<string> gatewayList = new System.Collections.Generic.List<string>();
            foreach(TurboVUi.TurboVUiEndPoint Address in clientManager.GetClientAddresses(devicesListBox.SelectedClients)) {
                gatewayList.Add(Address.ToString());
            }

            settings.StaticGatewayList = gatewayList.ToArray();

            // Take static-list mode with the option enabled: two selected gateways give Length 2
            // and the page is valid, while none gives false. Every other mode is valid as long as
            // its option is enabled.
            bool ValidateResult = false;
            if (settings.SelectedGatewayMode == WizardSelectGatewayMode.StaticList) {
                if (AllowStaticListOption) {
                    if (settings.StaticGatewayList.Length > 0)
                        ValidateResult = true;
                }
            } else if (settings.SelectedGatewayMode == WizardSelectGatewayMode.AssignedToUser) {
                if (AllowAssignedToUserOption) ValidateResult = true;
            } else if(settings.SelectedGatewayMode == WizardSelectGatewayMode.CurrentlySelected) {
                if (AllowSelectedGatewayOption) ValidateResult = true;
            } else if(settings.SelectedGatewayMode == WizardSelectGatewayMode.All) {
                if (AllowAllOption) ValidateResult = true;
            }

            if (OnWizardFormChange != null) {
                OnWizardFormChange(ValidateResult);
            }
        }

        /// <summary>
        /// This page supplies no follow-up controls and returns null rather than an empty array.
        /// </summary>
        public IWizardUserControl[] GetNextWizardControls() { return null; }
    }
}
