using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Ribbon;
using ComponentFactory.Krypton.Toolkit;
using DatabaseViewer;
using DBManagerLib;
using DispatchCore;
using GPSDisplay;
using SelvoRix.Config_Wizard;
using SelvoRix.Config_Wizard.GUI;
using SelvoRix.UserListDockingPanel;
using SettingsEditor;
using TurboVUi;
using XPTable.Events;
using XPTable.Models;

namespace SelvoRix
{
    /// <summary>
    /// The console's main window: lays out the console's parts on the controller and joins them. A click on a
    /// subscriber's row, or a double-click in the GPS status table, selects the user; the gateway table's ticked rows
    /// are the selected gateways, its Record/Play/Texts boxes the gateways' switches, and its menu edits a gateway or
    /// holds it on its primary or secondary; PTT and Text act on the selected user as the Quick Map does; the toolbar
    /// holds the settings' buttons. The subscriber list and the Quick Map show and hide subscribers through the GPS
    /// engine's one visibility manager. The gateway table, the missed calls and the system warnings are read again
    /// each second. The menu opens the dialogs and windows.
    /// </summary>
    public class ConsoleForm : Form
    {
        private readonly DispatchFileSettings settings;
        private readonly DispatchLicenseSettings license;
        private readonly DispatchController controller;
        private readonly DefaultDispatchControl dispatch;
        private readonly TurboVUiGroupListView subscribers;
        private readonly SubscriberGPSStatusControl gpsStatus;
        private readonly Table gateways = new Table { Dock = DockStyle.Fill, FullRowSelect = true, TableModel = new TableModel(), ColumnModel = new ColumnModel() };
        private readonly ListBox missedCalls = new ListBox { Dock = DockStyle.Fill };
        private readonly ListBox warnings = new ListBox { Dock = DockStyle.Fill };
        private readonly KryptonRibbonGroup toolbar = new KryptonRibbonGroup { TextLine1 = "Toolbar" };
        private readonly KryptonButton btnPTT = new KryptonButton { Text = "PTT" };
        private readonly KryptonRibbonGroupButton btnText = new KryptonRibbonGroupButton { TextLine1 = "Text" };
        private readonly ToolStripStatusLabel selectedUser = new ToolStripStatusLabel();
        private readonly Timer timer = new Timer { Interval = 1000 };

        public ConsoleForm(DispatchFileSettings settings, DispatchLicenseSettings license, DispatchController controller)
        {
            this.settings = settings;
            this.license = license;
            this.controller = controller;
            dispatch = new DefaultDispatchControl(controller);
            Text = "SelvoRix Dispatch";
            Size = new System.Drawing.Size(1100, 750);

            subscribers = new TurboVUiGroupListView(controller.DispatchSubscriberList) { Dock = DockStyle.Fill };
            subscribers.OnGroupCreated += g => g.SubscriberListView.OnSubscriberClicked += item => controller.SelectedUser = item.User;
            // A click on an emergency or call-alert icon clears that alert.
            subscribers.OnSubscriberStatusUIClicked += (item, icon) =>
            {
                if ("userEmergencyTag".Equals(icon.Tag)) controller.RemoveAlert(item.User, ALERT_TYPE.EMERGENCY);
                else if ("userCallAlertTag".Equals(icon.Tag)) controller.RemoveAlert(item.User, ALERT_TYPE.CALL_ALERT);
            };
            subscribers.GPSLicenseManager = controller.GPSLicenseManager;
            subscribers.GPSVisibilityManager = controller.GPSController.SubscriberGPSVisibilityManager;
            gpsStatus = new SubscriberGPSStatusControl(controller.GPSController.SubscriberGPSStatusManager, DistanceConvertUtil.GetConvertFor(settings.gpsSettings.SpeedUnits)) { Dock = DockStyle.Fill };
            // A double-click selects the user and brings it into view on the open Quick Maps.
            gpsStatus.OnUserDoubleClicked += user =>
            {
                controller.SelectedUser = user;
                foreach (GPSForm map in OwnedForms.OfType<GPSForm>()) map.CenterUser(user);
            };
            // ClientTableRow's check-box cells: selected for transmit, then the gateway's Record, Play and Texts.
            gateways.ColumnModel.Columns.Add(new CheckBoxColumn("") { Width = 24 });
            foreach (string column in new[] { "Address", "Name", "Status", "Pri/Sec", "Radio", "Gateway Time" })
            {
                gateways.ColumnModel.Columns.Add(new TextColumn(column));
            }
            foreach (string column in new[] { "Record", "Play", "Texts" })
            {
                gateways.ColumnModel.Columns.Add(new CheckBoxColumn(column));
            }
            gateways.CellCheckChanged += gateways_CellCheckChanged;
            ContextMenuStrip gatewayMenu = new ContextMenuStrip();
            gatewayMenu.Opening += (s, e) => e.Cancel = SelectedGateway() == null;
            gatewayMenu.Items.Add("Edit...", null, (s, e) => EditGateway());
            foreach (ConnectionPriSecEnum priSec in Enum.GetValues(typeof(ConnectionPriSecEnum)))
            {
                gatewayMenu.Items.Add(priSec.ToString(), null, (s, e) => SelectedGateway().PrimarySecondary = priSec);
            }
            gateways.ContextMenuStrip = gatewayMenu;

            KryptonUtil.StyleAsRibbonButton(btnPTT);
            btnPTT.MouseDown += (s, e) => dispatch.BeginPTT(controller.SelectedUser);
            btnPTT.MouseUp += (s, e) => dispatch.EndPTT();
            btnText.Click += btnText_Click;
            KryptonRibbonGroupTriple call = new KryptonRibbonGroupTriple { MinimumSize = GroupItemSize.Large };
            call.Items.Add(new KryptonRibbonGroupCustomControl { CustomControl = btnPTT });
            call.Items.Add(btnText);
            KryptonRibbonGroup callGroup = new KryptonRibbonGroup { TextLine1 = "Selected User" };
            callGroup.Items.Add(call);
            KryptonRibbonTab tab = new KryptonRibbonTab { Text = "Dispatch" };
            tab.Groups.AddRange(new[] { callGroup, toolbar });
            KryptonRibbon ribbon = new KryptonRibbon();
            ribbon.RibbonAppButton.AppButtonVisible = false;
            ribbon.RibbonTabs.Add(tab);
            BuildToolbar();

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem console = new ToolStripMenuItem("Console");
            console.DropDownItems.Add("Add Gateway...", null, (s, e) => AddGateway());
            console.DropDownItems.Add("Quick Map", null, (s, e) => OpenQuickMap());
            console.DropDownItems.Add("Settings...", null, (s, e) => EditSettings());
            console.DropDownItems.Add("Action Wizard...", null, (s, e) => RunWizard());
            console.DropDownItems.Add("Archive Viewer", null, (s, e) => OpenArchive());
            console.DropDownItems.Add("Import License...", null, (s, e) =>
            {
                if (Program.ImportLicense(this)) KryptonMessageBox.Show(this, "The license was imported; it takes effect at the next start of the console.", "Import License", MessageBoxButtons.OK, MessageBoxIcon.Information);
            });
            console.DropDownItems.Add(new ToolStripSeparator());
            console.DropDownItems.Add("Exit", null, (s, e) => Close());
            menu.Items.Add(console);
            MainMenuStrip = menu;
            StatusStrip status = new StatusStrip();
            status.Items.Add(selectedUser);

            Controls.Add(Split(Orientation.Vertical, Titled("Subscribers", subscribers),
                Split(Orientation.Horizontal, Split(Orientation.Horizontal, Titled("Gateways", gateways), Titled("GPS Status", gpsStatus)),
                    Split(Orientation.Vertical, Titled("Missed Calls", missedCalls), Titled("System Warnings", warnings)))));
            Controls.Add(ribbon);
            Controls.Add(menu);
            Controls.Add(status);
            ApplyGeneralSettings();

            // DirectSound's players (the PTT chirps) take this window: under Mono the process has no main-window handle.
            HandleCreated += (s, e) => SlimDirectSoundAudio.DSPlayer.WindowHandle = Handle;
            timer.Tick += (s, e) => RefreshState();
            timer.Start();
            // Subscribers reported before the list had its window are loaded here.
            Shown += (s, e) => { subscribers.ReloadList(); RefreshState(); };
        }

        private static Control Titled(string title, Control control)
        {
            GroupBox box = new GroupBox { Text = title, Dock = DockStyle.Fill };
            box.Controls.Add(control);
            return box;
        }

        private static SplitContainer Split(Orientation orientation, Control first, Control second)
        {
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = orientation };
            split.Panel1.Controls.Add(first);
            split.Panel2.Controls.Add(second);
            return split;
        }

        private static void Fill(ListBox box, object[] items)
        {
            if (items.SequenceEqual(box.Items.Cast<object>())) return;
            box.Items.Clear();
            box.Items.AddRange(items);
        }

        /// <summary>
        /// The General settings the window applies: its minimize, maximize and close buttons hidden, the gateway
        /// selection locked, and the debounce of a released button (PTT, the toolbar's calls).
        /// </summary>
        private void ApplyGeneralSettings()
        {
            ControlBox = !settings.settings.HideMinMaxCloseButtons;
            gateways.ColumnModel.Columns[0].Editable = !settings.settings.LockSelectedChannels;
            RadioTransmit.DebounceTimeMs = settings.settings.ButtonDebounceTimeMs;
        }

        /// <summary>
        /// A ticked first box selects its gateway for transmit; Record, Play and Texts set the gateway's shared
        /// properties, which are saved into that gateway's settings.
        /// </summary>
        private void gateways_CellCheckChanged(object sender, CellCheckBoxEventArgs e)
        {
            ClientTableRow row = (ClientTableRow)gateways.TableModel.Rows[e.Row];
            if (e.Column == 0)
            {
                controller.SetSelectedClients(gateways.TableModel.Rows.OfType<ClientTableRow>().Where(r => r.IsSelected)
                    .Select(r => SharedClientProperties.GetProperties(r.ClientStatus.Client)).ToArray());
                return;
            }
            SharedClientProperties properties = SharedClientProperties.GetProperties(row.ClientStatus.Client);
            properties.AllowRecording = row.AllowRecording;
            properties.VolumeMuted = row.VolumeMuted;
            properties.AllowTexts = row.AllowTexts;
            settings.gateways[row.ClientStatus.ClientHolder.Order].properties = properties.GetSettings();
            settings.SaveSettings();
        }

        /// <summary>
        /// The gateway of the row the table's menu was opened on, or null.
        /// </summary>
        private ClientHolder SelectedGateway()
        {
            return gateways.SelectedItems.OfType<ClientTableRow>().Select(r => r.ClientStatus.ClientHolder).FirstOrDefault();
        }

        private void RefreshState()
        {
            foreach (ClientHolder holder in controller.ClientManager.GetAllClientHolders())
            {
                GatewayStatusInfo info = new GatewayStatusInfo(holder, controller.ClientManager);
                ClientTableRow row = gateways.TableModel.Rows.OfType<ClientTableRow>().FirstOrDefault(r => r.ClientStatus.ClientHolder == holder);
                if (row == null) gateways.TableModel.Rows.Add(new ClientTableRow(info));
                else row.UpdateStatus(info);
            }
            Fill(missedCalls, controller.MissedCallManager.GetAllMissedCalls());
            Fill(warnings, controller.SystemWarningList.GetWarnings().ToArray());
            selectedUser.Text = "Selected: " + controller.SelectedUser;
        }

        /// <summary>
        /// One ribbon button per toolbar button of the settings, on the action it names.
        /// </summary>
        private void BuildToolbar()
        {
            toolbar.Items.Clear();
            foreach (ToolbarButtonConfig button in settings.ToolbarButtons)
            {
                AddButton(button);
            }
        }

        /// <summary>
        /// The toolbar button's ribbon button; an action that can't be made shows its message instead (false).
        /// </summary>
        private bool AddButton(ToolbarButtonConfig button)
        {
            KryptonRibbonGroupTriple triple = new KryptonRibbonGroupTriple { MinimumSize = GroupItemSize.Large };
            try
            {
                triple.Items.Add(button.IsButtonGroup ? (KryptonRibbonGroupCustomControl)new CustomRibbonGroupFeature(controller, button, this)
                    : new CustomRibbonFeature(button.Name, controller.GetAction(button.ActionId), this));
            }
            catch (Exception e)
            {
                KryptonMessageBox.Show(e.Message, "Toolbar Button", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            toolbar.Items.Add(triple);
            return true;
        }

        private void btnText_Click(object sender, EventArgs e)
        {
            User user = controller.SelectedUser;
            if (user == null)
            {
                KryptonMessageBox.Show(this, "No user is selected.", "User Selection", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            using (SendTextForm textForm = new SendTextForm { TextLabel = "Send text to " + user })
            {
                if (textForm.ShowDialog(this) == DialogResult.OK) dispatch.SendText(user, textForm.TextMessage);
            }
        }

        /// <summary>
        /// The gateway of the dialog goes into the settings (saved) and is connected.
        /// </summary>
        private void AddGateway()
        {
            using (AddGatewayForm form = new AddGatewayForm())
            {
                if (form.ShowDialog(this) != DialogResult.OK) return;
                GatewayConnectionSettings gateway = new GatewayConnectionSettings(form.Address.ToString(), form.SecondaryAddress.ToString(), form.Password, new SharedProperties());
                if (settings.gateways == null) settings.gateways = new List<GatewayConnectionSettings>();
                settings.gateways.Add(gateway);
                settings.SaveSettings();
                controller.AddGateway(gateway);
            }
        }

        /// <summary>
        /// The add-gateway dialog on the gateway of the table's menu: its addresses and password reconnect the
        /// gateway and are saved into its settings (the controller added the settings' gateways in order).
        /// </summary>
        private void EditGateway()
        {
            ClientHolder holder = SelectedGateway();
            using (AddGatewayForm form = new AddGatewayForm { Text = "Edit IP Gateway", OKButtonText = "Save", Address = holder.Addr, SecondaryAddress = holder.SecondaryAddr, Password = holder.Password })
            {
                if (form.ShowDialog(this) != DialogResult.OK) return;
                holder.SetConnectionParams(form.Address, form.SecondaryAddress, form.Password);
                GatewayConnectionSettings gateway = settings.gateways[holder.Order];
                gateway.address = form.Address.ToString();
                gateway.secondaryAddress = form.SecondaryAddress.ToString();
                gateway.password = form.Password;
                settings.SaveSettings();
            }
        }

        /// <summary>
        /// The editor changes the controller's own settings: OK saves them (and the toolbar, the General switches and the alert mail
        /// follow them), Cancel reads the saved ones back.
        /// </summary>
        private void EditSettings()
        {
            SettingsEditorControl editor = new SettingsEditorControl(settings, license, controller) { Dock = DockStyle.Fill };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK }, cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            using (Form dialog = new Form { Text = "Settings", ClientSize = new System.Drawing.Size(editor.Width, editor.Height + 36), CancelButton = cancel })
            {
                dialog.Controls.AddRange(new Control[] { editor, buttons });
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    editor.CommitSelected();
                    settings.SaveSettings();
                    BuildToolbar();
                    ApplyGeneralSettings();
                    controller.AlertMailManager.MailClient = controller.CreateMailClient();
                }
                else
                {
                    settings.LoadSettings();
                }
                // The GPS engine loads the GPS settings as saved (or read back).
                settings.gpsSettings.fireChange();
            }
        }

        /// <summary>
        /// The wizard's action is added to the settings' actions and gets a toolbar button, saved once the button is
        /// made; an action that can't be made is not kept.
        /// </summary>
        private void RunWizard()
        {
            ActionControlSettings action = new ActionControlSettings();
            using (WizardForm wizard = new WizardForm(action, settings, license, new ClientManagerReadOnly(controller.ClientManager)))
            {
                if (wizard.ShowDialog(this) != DialogResult.OK) return;
            }
            action.UID = settings.Actions.ActionList.Select(a => a.UID).DefaultIfEmpty().Max() + 1;
            action.Name = "Action " + action.UID;
            ToolbarButtonConfig button = new ToolbarButtonConfig { Name = action.Name, ActionId = action.UID };
            ActionControlSettings[] actions = settings.Actions.ActionList;
            settings.Actions.ActionList = actions.Concat(new[] { action }).ToArray();
            if (!AddButton(button))
            {
                settings.Actions.ActionList = actions;
                return;
            }
            settings.ToolbarButtons = settings.ToolbarButtons.Concat(new[] { button }).ToArray();
            settings.SaveSettings();
        }

        /// <summary>
        /// The Quick Map; its Quick Reports open the archive viewer on the map's selected user's GPS fixes (Position)
        /// or stops (Stopped) of the last hours.
        /// </summary>
        private void OpenQuickMap()
        {
            GPSForm map = new GPSForm(controller);
            map.OnReportRequest += (report, hours) => OpenArchive().Search(DateTime.Now.AddHours(-hours), DateTime.Now, map.SelectedUser.id.ToString(),
                report == QuickReport.Stop ? typeof(StopHistoryEvent) : typeof(GPSHistoryEventV2));
            map.Show(this);
        }

        /// <summary>
        /// The archive viewer on the console's archive folder, with its own manager (the viewer disposes its
        /// manager when it closes); returned for a search run on it.
        /// </summary>
        private DatabaseViewerForm OpenArchive()
        {
            GPSFileSettings gps = settings.gpsSettings;
            DatabaseViewerForm viewer = new DatabaseViewerForm(new DBManager(controller.DBHistoryPath ?? "", new SQLiteDBFileFactory()),
                new GPSMapSettings(gps.SelectedMapType, gps.AllowedMapTypesCopy.ToArray(), gps.PresetsCopy.ToArray(), gps.SpeedUnits), license);
            viewer.Show(this);
            return viewer;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
