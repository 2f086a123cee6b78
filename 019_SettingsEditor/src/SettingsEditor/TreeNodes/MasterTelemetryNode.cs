/*
 * Builds the telemetry branch of the settings tree: a root node with an IO-module list and a
 * digital-pin list beneath it, each filled from the telemetry settings held by the dispatch
 * settings. Every device or pin node wraps one settings object that also sits in those shared
 * lists, so adds and deletes update the list first and then the tree. List nodes register add
 * items in their menus only when telemetry is licensed. Device and pin nodes offer Delete, F2
 * renaming and Delete or Backspace removal, and they accept a rename only when no device entry
 * already has that name.
 */
using System;
using System.Collections.Generic;
using TurboVUi;
using DispatchCore.UserManager;
using SelvoRix;

namespace SettingsEditor.TreeNodes
{
    /// <summary>
    /// Root of the telemetry branch. It holds no settings object of its own and shows a license
    /// panel, and its label gains " (unlicensed)" when the flag is false.
    /// </summary>
    public class MasterTelemetryNode : SimpleSettingsTreeNode<Object>
    {
        private bool isTelemetryLicensed;
        private TelemetryFileSettings fileSettings;
        private DispatchFileSettings dispatchSettings;

        /// <summary>
        /// The base arguments are evaluated before the null check, so the label and license panel
        /// are built even when the exception is then thrown.
        /// </summary>
        public MasterTelemetryNode(DispatchFileSettings dispatchSettings, DispatchSubscriberList subscriberList, TurboVUiEndPoint[] endpoints, bool telemetryLicensed, String imageKey)
            :base("Telemetry" + (telemetryLicensed ? "" : " (unlicensed)"), new TelemetryLicensePanel(telemetryLicensed), null, imageKey)
        {
            if (dispatchSettings == null)
            {
                throw new ArgumentNullException("Dispatch settings cannot be null.");
            }
            this.dispatchSettings = dispatchSettings;

            fileSettings = this.dispatchSettings.telemetrySettings;
            isTelemetryLicensed = telemetryLicensed;

            // Both children receive the same dispatch settings, so they work on one shared
            // telemetrySettings object. The module list is added before the pin list.
            TelemetryModuleCreationNode telemNode = new TelemetryModuleCreationNode(this.dispatchSettings, subscriberList, endpoints, telemetryLicensed, "Telemetry");
            TelemetryDitialPinCreationNode dpNode = new TelemetryDitialPinCreationNode(this.dispatchSettings, telemetryLicensed, "Telemetry");
            AddNode(telemNode);
            AddNode(dpNode);
        }
    }

    /// <summary>
    /// List node for digital-pin configurations. It creates one child per entry in
    /// telemetrySettings.digitalPinConfig and, when licensed, a menu item to add more.
    /// </summary>
    public class TelemetryDitialPinCreationNode : SimpleSettingsTreeNode<Object>
    {
        public const string ADD_DIGITAL_CONTROL = "Add Digital Pin Control";
        private bool isTelemetryLicensed;
        private TelemetryFileSettings fileSettings;
        private DispatchFileSettings dispatchSettings;

        public TelemetryDitialPinCreationNode(DispatchFileSettings dispatchSettings, bool telemetryLicensed, String imageKey)
            : base("Pin Monitor & Control" + (telemetryLicensed ? "" : " (unlicensed)"), new TelemetryLicensePanel(telemetryLicensed), null, imageKey)
        {
            if (dispatchSettings == null)
            {
                throw new ArgumentNullException("Dispatch settings cannot be null.");
            }

            fileSettings = dispatchSettings.telemetrySettings;
            this.dispatchSettings = dispatchSettings;
            isTelemetryLicensed = telemetryLicensed;

            // Without a license the add item is never registered, so no new pin configurations can
            // be made here, yet existing ones are still listed below.
            if (isTelemetryLicensed)
            {
                AddMenuItem(ADD_DIGITAL_CONTROL, new System.Drawing.Size(140, 0));
            }

            // Children follow the stored order of digitalPinConfig. An empty list leaves only the
            // list node itself.
            foreach (DigitalPinControlConfig config in dispatchSettings.telemetrySettings.digitalPinConfig)
            {
                TelemetryDigitalPinConfigNode node = createDigitalPincontrol(config);
                AddNode(node);
            }
            Expand();

            // The handler receives the clicked menu text, which is matched exactly against
            // ADD_DIGITAL_CONTROL.
            OnTreeNodeMenuItemClicked += new OnTreeNodeMenuItemClickedDel(treeNodeClicked);
        }

        private TelemetryDigitalPinConfigNode createDigitalPincontrol(DigitalPinControlConfig config)
        {
            TelemetryDigitalPinConfigNode node = new TelemetryDigitalPinConfigNode(dispatchSettings, config);
            return node;
        }

        private DigitalPinControlConfig createPinControlSettings()
        {
            DigitalPinControlConfig settings = new DigitalPinControlConfig();

            return settings;
        }

        /// <summary>
        /// Adds a default pin configuration. It is stored in the file settings first, then a node
        /// wrapping that same object is added and selected, so the node and the stored list share
        /// one object.
        /// </summary>
        private void treeNodeClicked(String item)
        {
            if (item == ADD_DIGITAL_CONTROL)
            {
                DigitalPinControlConfig Settings = createPinControlSettings();
                fileSettings.AddDigitialPinSettings(Settings);
                TelemetryDigitalPinConfigNode node = createDigitalPincontrol(Settings);
                AddNode(node);
                this.TreeView.SelectedNode = node;
            }
        }
    }

    /// <summary>
    /// Node for one digital-pin configuration. It shows a display control built from the whole
    /// telemetry settings and carries the configuration as its settings object.
    /// </summary>
    public class TelemetryDigitalPinConfigNode : SimpleSettingsTreeNode<DigitalPinControlConfig>
    {
        public const String DELETE_DIGITAL_CONTROL = "Delete";
        private DigitalPinControlConfig settings;
        private TelemetryFileSettings fileSettings;
        private DispatchFileSettings dispatchSettings;

        /// <summary>
        /// settings is read in the base call for the label, so a null configuration fails before
        /// the body runs.
        /// </summary>
        public TelemetryDigitalPinConfigNode(DispatchFileSettings dispatchSettings, DigitalPinControlConfig settings)
            : base(settings.FriendlyName, new DigitalPinDisplaySettingsControl(dispatchSettings.telemetrySettings), settings)
        {
            ImageKey = "Telemetry";
            this.settings = settings;
            this.dispatchSettings = dispatchSettings;
            fileSettings = this.dispatchSettings.telemetrySettings;
            this.IsLabelEditable = true;

            OnTreeNodeMenuItemClicked += new OnTreeNodeMenuItemClickedDel(treeNodeClicked);
            AddMenuItem(DELETE_DIGITAL_CONTROL);
        }

        private void treeNodeClicked(String item)
        {
            if (item == DELETE_DIGITAL_CONTROL)
            {
                deleteNode();
            }
        }

        /// <summary>
        /// Deletion asks for confirmation first. Only on Yes is the configuration removed from the
        /// stored pin list and the node removed from the tree; any other answer leaves both
        /// untouched.
        /// </summary>
        private void deleteNode()
        {
            System.Windows.Forms.DialogResult result = ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show(null,
                "Are you sure you want to delete?",
                "Delete Telemetry Device?",
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Question);

            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                fileSettings.RemoveDigitalPinConfig(SettingsObject);
                Remove();
            }
        }

        private void deleteItm_Click(System.Object sender, EventArgs e)
        {
            deleteNode();
        }

        /// <summary>
        /// Looks for an exact, case-sensitive match against the FriendlyName of each device in
        /// PinControllerSettings and stops at the first hit. An empty list makes every name unique.
        /// </summary>
        private bool isUniqueName(String name)
        {
            bool result = true;
            foreach (TelemetryDeviceSettings ts in fileSettings.PinControllerSettings)
            {
                if (ts.FriendlyName == name)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// A rejected name leaves FriendlyName unchanged and returns false to OnLabelEdit, which
        /// hands the result back to the base node.
        /// </summary>
        private bool changeName(String newName)
        {
            bool success = isUniqueName(newName);
            if (success == true)
            {
                settings.FriendlyName = newName;
                return true;
            }
            else
            {
                return false;
            }
        }

        public override bool OnLabelEdit(String newLabel)
        {
            return changeName(newLabel);
        }

        /// <summary>
        /// F2 starts label editing, and Delete or Backspace starts the confirmed delete. In every
        /// case the key is then passed on to the base handler.
        /// </summary>
        public override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.F2)
            {
                this.BeginEdit();
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Delete || e.KeyCode == System.Windows.Forms.Keys.Back)
            {
                deleteNode();
            }
            base.OnKeyDown(e);
        }
    }

    /// <summary>
    /// List node for IO modules. It creates one child per device in PinControllerSettings, choosing
    /// the node class by deviceType, and offers add items for Advantech and BradeTra devices when
    /// licensed.
    /// </summary>
    public class TelemetryModuleCreationNode : SimpleSettingsTreeNode<Object>
    {
        private const String ADD_ADVANTECH_TELEMETRY_DEVICE = "New Advantech";
        private const String ADD_BRADETRA_TELEMETRY_DEVICE = "New BradeTra";
        private bool isTelemetryLicensed;
        private TelemetryFileSettings fileSettings;
        private DispatchFileSettings dispatchSettings;
        private TurboVUiEndPoint[] endpoints;
        private readonly DispatchSubscriberList subscriberList;

        /// <summary>
        /// endpoints and subscriberList are kept only to pass into the BradeTra and radio nodes,
        /// including those built later from the menu.
        /// </summary>
        public TelemetryModuleCreationNode(DispatchFileSettings dispatchSettings, DispatchSubscriberList subscriberList, TurboVUiEndPoint[] endpoints, bool telemetryLicensed, String imageKey)
            : base("IO Modules" + (telemetryLicensed ? "" : " (unlicensed)"), new TelemetryLicensePanel(telemetryLicensed), null, imageKey)
        {
            if (dispatchSettings == null)
            {
                throw new ArgumentNullException("Dispatch settings cannot be null.");
            }
            
            this.subscriberList = subscriberList;
            this.endpoints = endpoints;

            fileSettings = dispatchSettings.telemetrySettings;
            this.dispatchSettings = dispatchSettings;
            isTelemetryLicensed = telemetryLicensed;

            //iterate through all telemetry Devices.
            List<TelemetryDeviceSettings> settings = fileSettings.PinControllerSettings;
            // Devices of any type other than the three handled here get no node, but they stay in
            // the list and their names still count in the uniqueness checks.
            foreach (TelemetryDeviceSettings t in settings)
            {
                if (t.deviceType == TelemetryDeviceType.ADVANTECH)
                {
                    AdvantechTelemetryDeviceNode node = createAdvantechNode(t);
                    AddNode(node);
                }
                else if (t.deviceType == TelemetryDeviceType.MOTOTRBO_RADIO)
                {
                    RadioTelemetryNode node = createRadioNode(t);
                    AddNode(node);
                }
                else if (t.deviceType == TelemetryDeviceType.BRADETRA)
                {
                    BradeTraTelemetryNode node = createBradetraNode(t);
                    AddNode(node);
                }
            }
            
            // Only Advantech and BradeTra can be created from the menu; radio devices shown here
            // come from loaded settings.
            if (isTelemetryLicensed)
            {
                // These literals must equal ADD_ADVANTECH_TELEMETRY_DEVICE and
                // ADD_BRADETRA_TELEMETRY_DEVICE, because treeNodeClicked matches on the clicked
                // text.
                AddMenuItem("New Advantech", new System.Drawing.Size(140, 0));
                AddMenuItem("New BradeTra");
            }
            Expand();
            OnTreeNodeMenuItemClicked += new OnTreeNodeMenuItemClickedDel(treeNodeClicked);
        }

        /// <summary>
        /// Order matters here. The entry is stored before its node is built, so later name searches
        /// see it, and the node's settings object is the stored one.
        /// </summary>
        private void addAdvantechTelemetryDevice()
        {
            TelemetryDeviceSettings t = createNewAdvantechTelemetrySettings();
            fileSettings.AddTelemetryDeviceSettings(t);

            AdvantechTelemetryDeviceNode node = createAdvantechNode(t);

            AddNode(node);
            Expand();

            this.TreeView.SelectedNode = node;
        }

        private void addRadioTelemetryDevice()
        {
            TelemetryDeviceSettings t = createRadioTelemetrySettings();
            t.deviceType = TelemetryDeviceType.MOTOTRBO_RADIO;
            fileSettings.AddTelemetryDeviceSettings(t);

            RadioTelemetryNode node = createRadioNode(t);

            AddNode(node);
            Expand();

            this.TreeView.SelectedNode = node;
        }

        private void addBradetraTelemetryDevice()
        {
            TelemetryDeviceSettings t = createNewBradetraTelemetrySettings();
            t.deviceType = TelemetryDeviceType.BRADETRA;
            fileSettings.AddTelemetryDeviceSettings(t);

            BradeTraTelemetryNode node = createBradetraNode(t);

            AddNode(node);
            Expand();

            this.TreeView.SelectedNode = node;
        }

        /// <summary>
        /// Matches the clicked text exactly against the two add constants. Any other text is
        /// ignored.
        /// </summary>
        private void treeNodeClicked(String item)
        {
            if (item == ADD_ADVANTECH_TELEMETRY_DEVICE)
            {
                addAdvantechTelemetryDevice();
                this.Expand();
            }
            else if (item == ADD_BRADETRA_TELEMETRY_DEVICE)
            {
                addBradetraTelemetryDevice();
                this.Expand();
            }
        }

        private TelemetryDeviceSettings createRadioTelemetrySettings()
        {
            TelemetryDeviceSettings settings = new TelemetryDeviceSettings("", 0);

            int i = 1;
            String tmpName = "<no name " + i + ">";
            while (!isUniqueName(tmpName))
            {
                i++;
                tmpName = "<no name " + i + ">";
            }
            settings.FriendlyName = tmpName;
            settings.bradetraSettings = new BradeTraTelemetrySettings(0, "");
            return settings;
        }

        private TelemetryDeviceSettings createNewBradetraTelemetrySettings()
        {
            // Port 0 and an empty BradeTra sub-settings object are the starting values; the user
            // fills them in from the settings control.
            TelemetryDeviceSettings settings = new TelemetryDeviceSettings("", 0);

            // Counts up from 1 until the name is free. For example, with "<no name 1>" and "<no
            // name 2>" taken, the result is "<no name 3>". The search ends because the list is
            // finite.
            int i = 1;
            String tmpName = "<no name " + i + ">";
            while (!isUniqueName(tmpName))
            {
                i++;
                tmpName = "<no name " + i + ">";
            }
            settings.FriendlyName = tmpName;
            settings.bradetraSettings = new BradeTraTelemetrySettings(0, "");
            return settings;
        }

        /// <summary>
        /// Unlike the BradeTra path, the device type is set here rather than by the add method, and
        /// no BradeTra sub-settings are attached.
        /// </summary>
        private TelemetryDeviceSettings createNewAdvantechTelemetrySettings()
        {
            TelemetryDeviceSettings settings = new TelemetryDeviceSettings("", 502);
            settings.deviceType = TelemetryDeviceType.ADVANTECH;

            //find a unique name
            int i = 1;
            String tmpName = "<no name " + i + ">";
            while (!isUniqueName(tmpName))
            {
                i++;
                tmpName = "<no name " + i + ">";
            }
            settings.FriendlyName = tmpName;

            return settings;
        }

        /// <summary>
        /// Uses the same exact-match search as the device nodes. It runs once per candidate name
        /// while a new device is created.
        /// </summary>
        private bool isUniqueName(String name)
        {
            bool result = true;
            foreach (TelemetryDeviceSettings ts in fileSettings.PinControllerSettings)
            {
                if (ts.FriendlyName == name)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// The BradeTra and radio nodes get the subscriber list and endpoints for their settings
        /// controls, while the Advantech node needs only the dispatch settings.
        /// </summary>
        private BradeTraTelemetryNode createBradetraNode(TelemetryDeviceSettings settings)
        {
            BradeTraTelemetryNode tNode = new BradeTraTelemetryNode(dispatchSettings, subscriberList, endpoints, settings);

            return tNode;
        }

        private RadioTelemetryNode createRadioNode(TelemetryDeviceSettings settings)
        {
            RadioTelemetryNode tNode = new RadioTelemetryNode(dispatchSettings, subscriberList, endpoints, settings);

            return tNode;
        }

        private AdvantechTelemetryDeviceNode createAdvantechNode(TelemetryDeviceSettings settings)
        {
            AdvantechTelemetryDeviceNode tNode = new AdvantechTelemetryDeviceNode(dispatchSettings, settings);

            return tNode;
        }
    }

    /// <summary>
    /// A radio telemetry device node; it has the same rename and delete rules as the BradeTra and
    /// Advantech nodes.
    /// </summary>
    public class RadioTelemetryNode : SimpleSettingsTreeNode<TelemetryDeviceSettings>
    {
        public const String DELETE_DEVICE = "Delete";
        private TelemetryDeviceSettings settings;
        private TelemetryFileSettings fileSettings;
        private DispatchFileSettings dispatchSettings;

        /// <summary>
        /// Builds a RadioTelemetrySettingsControl from the dispatch settings, subscriber list and
        /// endpoints. The label is the device's FriendlyName at construction time.
        /// </summary>
        public RadioTelemetryNode(DispatchFileSettings dispatchSettings, DispatchSubscriberList subscriberList, TurboVUiEndPoint[] endpoints, TelemetryDeviceSettings settings)
            : base(settings.FriendlyName, new RadioTelemetrySettingsControl(dispatchSettings, subscriberList, endpoints), settings)
        {
            ImageKey = "RadioTelemetry";
            this.settings = settings;
            this.dispatchSettings = dispatchSettings;
            fileSettings = this.dispatchSettings.telemetrySettings;
            this.IsLabelEditable = true;

            AddMenuItem(DELETE_DEVICE);
            OnTreeNodeMenuItemClicked += new OnTreeNodeMenuItemClickedDel(treeNodeClicked);
        }

        private void treeNodeClicked(String item)
        {
            if (item == DELETE_DEVICE)
            {
                deleteNode();
            }
        }

        /// <summary>
        /// On Yes, the entry goes through RemoveTelemetryDeviceSettings before the node leaves the
        /// tree. Any other answer leaves both in place.
        /// </summary>
        private void deleteNode()
        {
            System.Windows.Forms.DialogResult result = ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show(null,
                "Are you sure you want to delete?",
                "Delete Telemetry Device?",
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Question);

            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                fileSettings.RemoveTelemetryDeviceSettings(SettingsObject);
                Remove();
            }
        }

        private void deleteItm_Click(System.Object sender, EventArgs e)
        {
            deleteNode();
        }

        /// <summary>
        /// This node's own settings object is in PinControllerSettings, so its current name counts
        /// as taken. Renaming "Pump" to "Pump" returns false.
        /// </summary>
        private bool isUniqueName(String name)
        {
            bool result = true;
            foreach (TelemetryDeviceSettings ts in fileSettings.PinControllerSettings)
            {
                if (ts.FriendlyName == name)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        private bool changeName(String newName)
        {
            bool success = isUniqueName(newName);
            if (success == true)
            {
                settings.FriendlyName = newName;
                return true;
            }
            else
            {
                return false;
            }
        }

        public override bool OnLabelEdit(String newLabel)
        {
            return changeName(newLabel);
        }

        /// <summary>
        /// Delete and Backspace both open the confirmation, so a delete needs a Yes answer
        /// whichever key started it.
        /// </summary>
        public override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.F2)
            {
                this.BeginEdit();
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Delete || e.KeyCode == System.Windows.Forms.Keys.Back)
            {
                deleteNode();
            }
            base.OnKeyDown(e);
        }
    }

    /// <summary>
    /// A BradeTra device node; deleting it removes its entry from the shared device list.
    /// </summary>
    public class BradeTraTelemetryNode : SimpleSettingsTreeNode<TelemetryDeviceSettings>
    {
        public const String DELETE_DEVICE = "Delete";
        private TelemetryDeviceSettings settings;
        private TelemetryFileSettings fileSettings;
        private DispatchFileSettings dispatchSettings;

        /// <summary>
        /// Same layout as the radio node, but with a BradeTraSettingsControl and its own image key.
        /// </summary>
        public BradeTraTelemetryNode(DispatchFileSettings dispatchSettings, DispatchSubscriberList subscriberList, TurboVUiEndPoint[] endpoints, TelemetryDeviceSettings settings)
            : base(settings.FriendlyName, new BradeTraSettingsControl(dispatchSettings, subscriberList, endpoints), settings)
        {
            ImageKey = "SpriteTelemetry";
            this.settings = settings;
            this.dispatchSettings = dispatchSettings;
            fileSettings = this.dispatchSettings.telemetrySettings;
            this.IsLabelEditable = true;

            AddMenuItem(DELETE_DEVICE);
            OnTreeNodeMenuItemClicked += new OnTreeNodeMenuItemClickedDel(treeNodeClicked);
        }

        private void treeNodeClicked(String item)
        {
            if (item == DELETE_DEVICE)
            {
                deleteNode();
            }
        }

        /// <summary>
        /// After a Yes answer, removal goes through the same RemoveTelemetryDeviceSettings call as
        /// in the radio and Advantech nodes.
        /// </summary>
        private void deleteNode()
        {
            System.Windows.Forms.DialogResult result = ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show(null,
                "Are you sure you want to delete?",
                "Delete Telemetry Device?",
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Question);

            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                fileSettings.RemoveTelemetryDeviceSettings(SettingsObject);
                Remove();
            }
        }

        private void deleteItm_Click(System.Object sender, EventArgs e)
        {
            deleteNode();
        }

        private bool isUniqueName(String name)
        {
            bool result = true;
            foreach (TelemetryDeviceSettings ts in fileSettings.PinControllerSettings)
            {
                if (ts.FriendlyName == name)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// The new name is stored only if no entry in PinControllerSettings already uses it, the
        /// same rule as in the other device nodes.
        /// </summary>
        private bool changeName(String newName)
        {
            bool success = isUniqueName(newName);
            if (success == true)
            {
                settings.FriendlyName = newName;
                return true;
            }
            else
            {
                return false;
            }
        }

        public override bool OnLabelEdit(String newLabel)
        {
            return changeName(newLabel);
        }

        /// <summary>
        /// The key is handed to base.OnKeyDown even after a delete has run.
        /// </summary>
        public override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.F2)
            {
                this.BeginEdit();
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Delete || e.KeyCode == System.Windows.Forms.Keys.Back)
            {
                deleteNode();
            }
            base.OnKeyDown(e);
        }
    }

    /// <summary>
    /// Advantech device node. Its AdvantechModuleSettingsControl is created with no arguments,
    /// unlike the radio and BradeTra controls.
    /// </summary>
    public class AdvantechTelemetryDeviceNode : SimpleSettingsTreeNode<TelemetryDeviceSettings>
    {
        public const String DELETE_DEVICE = "Delete";
        private TelemetryDeviceSettings settings;
        private TelemetryFileSettings fileSettings;
        private DispatchFileSettings dispatchSettings;

        public AdvantechTelemetryDeviceNode(DispatchFileSettings dispatchSettings, TelemetryDeviceSettings settings)
            : base(settings.FriendlyName, new AdvantechModuleSettingsControl(), settings)
        {
            ImageKey = "Telemetry";
            this.settings = settings;
            this.dispatchSettings = dispatchSettings;
            fileSettings = this.dispatchSettings.telemetrySettings;
            this.IsLabelEditable = true;

            AddMenuItem(DELETE_DEVICE);
            OnTreeNodeMenuItemClicked += new OnTreeNodeMenuItemClickedDel(treeNodeClicked);
        }

        private void treeNodeClicked(String item)
        {
            if (item == DELETE_DEVICE)
            {
                deleteNode();
            }
        }

        /// <summary>
        /// Confirmed delete, the same as in the other device nodes. Only a Yes answer removes the
        /// stored entry and then the node.
        /// </summary>
        private void deleteNode()
        {
            System.Windows.Forms.DialogResult result = ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show(null,
                "Are you sure you want to delete?",
                "Delete Telemetry Device?",
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Question);

            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                fileSettings.RemoveTelemetryDeviceSettings(SettingsObject);
                Remove();
            }
        }

        private void deleteItm_Click(System.Object sender, EventArgs e)
        {
            deleteNode();
        }

        /// <summary>
        /// A name that differs only in case, such as "pump" beside "Pump", counts as unique,
        /// because == compares strings exactly.
        /// </summary>
        private bool isUniqueName(String name)
        {
            bool result = true;
            foreach (TelemetryDeviceSettings ts in fileSettings.PinControllerSettings)
            {
                if (ts.FriendlyName == name)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// On success, only FriendlyName on the shared settings object changes, and the stored list
        /// keeps the same entry.
        /// </summary>
        private bool changeName(String newName)
        {
            bool success = isUniqueName(newName);
            if (success == true)
            {
                settings.FriendlyName = newName;
                return true;
            }
            else
            {
                return false;
            }
        }

        public override bool OnLabelEdit(String newLabel)
        {
            return changeName(newLabel);
        }

        /// <summary>
        /// Every key reaches base.OnKeyDown after this node's own handling.
        /// </summary>
        public override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.F2)
            {
                this.BeginEdit();
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Delete || e.KeyCode == System.Windows.Forms.Keys.Back)
            {
                deleteNode();
            }
            base.OnKeyDown(e);
        }
    }
}
