/*
 * Tests that drive the settings editor and action wizard through their live WinForms controls.
 * Each test builds a dispatch console whose callback captures its DispatchFileSettings, shows an
 * editor or wizard over those settings, and sets private controls found by name through Field.
 * Modal dialogs are answered by a timer while the triggering call runs. Checks cover three stages:
 * edits written back to the settings object when another tree node is selected, values kept after
 * SaveSettings and a reload from the same file, and, for geofences, behaviour after a console
 * restart on the saved file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using SelvoRix;
using SelvoRix.Config_Wizard;
using SelvoRix.GPSSubscriberControls;
using SettingsEditor;
using SettingsEditor.TreeNodes;
using SettingsEditor.UserControls;
using GatewayStandIn;
using Xunit;

/// <summary>
/// xUnit runs tests in the same named collection one after another, never in parallel. Both classes
/// here share "Console", so no two editors or consoles run at once.
/// </summary>
[Collection("Console")]
public class SettingsEditorTests : GuiTestBase
{
    /// <summary>
    /// Assigned by the Console callback inside Editor, so it is only usable after Editor has run.
    /// xUnit makes a new class instance per test, so each test starts with its own value.
    /// </summary>
    DispatchFileSettings settings;

    /// <summary>
    /// The editor is constructed from the settings field, so the callback passed to Console must
    /// already have filled it by the time Console returns.
    /// </summary>
    SettingsEditorControl Editor(DispatchLicenseSettings license, out DispatchController console)
    {
        console = Console(0, s => settings = s, To(StandIn()));
        // The editor is taken as the first child of the control that Shown returns.
        return (SettingsEditorControl)Shown(new SettingsEditorControl(settings, license, console)).Controls[0];
    }

    /// <summary>
    /// Only the telemetry flag and the GPS subscriber count vary between tests. The other
    /// constructor arguments stay as written.
    /// </summary>
    static DispatchLicenseSettings License(bool telemetry, int gpsSubscribers)
    {
        return new DispatchLicenseSettings(false, 0, telemetry, gpsSubscribers, true, true, null);
    }

    /// <summary>
    /// Single throws when no root or more than one root has exactly this text. A root whose text
    /// gains an "(unlicensed)" suffix therefore fails the lookup by its plain name.
    /// </summary>
    static SettingsTreeNode Root(SettingsEditorControl editor, string text)
    {
        return editor.RootNodes.Single(n => n.Text == text);
    }

    /// <summary>Runs the action, answering OK to each message box (its text and each other form's type added to seen), choosing the folder in a folder dialog and 100-109 in a range form.</summary>
    static void Answered(Action action, string folder, List<string> seen)
    {
        // A WinForms timer ticks on the UI thread, but only while messages are pumped. Here that
        // happens inside the modal loop of any dialog that action opens. Setting DialogResult on a
        // modal form closes it and lets action continue. Disposing the timer after action returns
        // stops the polling.
        using (var timer = new Timer { Interval = 100 })
        {
            timer.Tick += (s, e) =>
            {
                // The forms are copied to an array first because closing a form changes
                // Application.OpenForms during the loop. Any form not handled below is recorded
                // once by its type name, which is how LoadingForm is detected later.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // The message box is matched by type name, and its private msgbox_text is
                    // added to seen so tests can assert the exact wording.
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        seen.Add(Field<string>(form, "msgbox_text"));
                        form.DialogResult = DialogResult.OK;
                    }
                    else if (form.GetType().Name == "DialogForm")
                    {
                        ((FolderBrowserDialog)Field<CommonDialog>(form, "owner")).SelectedPath = folder;
                        form.DialogResult = DialogResult.OK;
                    }
                    else if (form is SubscriberRangeEditorForm)
                    {
                        ((SubscriberRangeEditorForm)form).SetRange(100, 109);
                        form.DialogResult = DialogResult.OK;
                    }
                    else if (!seen.Contains(form.GetType().Name))
                        seen.Add(form.GetType().Name);
                }
            };
            // The timer starts before action so that it is already running when the modal dialog
            // opens.
            timer.Start();
            action();
        }
    }

    [Fact]
    public void TreeEditsWriteBackOnSwitchAndSurviveSaveAndReload()
    {
        DispatchController console;
        SettingsEditorControl editor = Editor(License(true, 10), out console);
        // With telemetry licensed and 10 GPS subscribers, all 13 roots appear in this order
        // without any "(unlicensed)" suffix.
        Assert.Equal(new[] { "General", "Dispatch Users", "Toolbar Buttons", "USB Devices", "Telemetry", "GPS", "Licensed GPS Subscribers",
            "View Presets", "Overlays", "Geofences", "E-Mail & Text Alerts", "Proxy", "History Logging" },
            editor.RootNodes.Select(n => n.Text));

        // General: shown with the settings' values, written back when another node is selected.
        editor.SelectedTreeNode = Root(editor, "General");
        var general = (GeneralSettingsControl)editor.SelectedTreeNode.GetSettingsControl();
        // The control a node returns is the same instance placed in the editor's private panel.
        Assert.Same(general, Field<Panel>(editor, "panel").Controls[0]);
        Field<KryptonCheckBox>(general, "lockSelectedChannels").Checked = true;

        // Proxy: a custom proxy.
        editor.SelectedTreeNode = Root(editor, "Proxy");
        var proxy = editor.SelectedTreeNode.GetSettingsControl();
        Field<KryptonRadioButton>(proxy, "customProxy").Checked = true;
        Field<KryptonTextBox>(proxy, "proxyAddress").Text = "127.0.0.1:3128";
        // The General checkbox reaches the settings only now, after Proxy was selected, because
        // editor values are written back on switching nodes.
        Assert.True(settings.settings.LockSelectedChannels);

        // Dispatch users: a new one renamed, a second refused under the same name in other case.
        SettingsTreeNode users = Root(editor, "Dispatch Users");
        users.InvokeOnTreeNodeMenuItemClickedEvent("New User");
        // OnLabelEdit returns whether the new name is accepted.
        Assert.True(users.Nodes.Last().OnLabelEdit("Alice"));
        users.InvokeOnTreeNodeMenuItemClickedEvent("New User");
        // "ALICE" is refused as a case-insensitive duplicate. At reload this second user still
        // carries its default name "New User".
        Assert.False(users.Nodes.Last().OnLabelEdit("ALICE"));

        // A contact group with an e-mail and a mobile contact.
        SettingsTreeNode contacts = Root(editor, "E-Mail & Text Alerts");
        contacts.InvokeOnTreeNodeMenuItemClickedEvent("Add Group");
        SettingsTreeNode group = contacts.Nodes[0];
        group.InvokeOnTreeNodeMenuItemClickedEvent("Add Email Contact");
        group.InvokeOnTreeNodeMenuItemClickedEvent("Add Mobile Contact");
        Assert.Contains(group.Nodes, n => n is MobileContactNode);
        editor.SelectedTreeNode = group.Nodes.OfType<MobileContactNode>().First();
        // A mobile number entered through the masked box; it must reach the saved contact group.
        Field<KryptonMaskedTextBox>(editor.SelectedTreeNode.GetSettingsControl(), "txtDigitNumber").Text = "5551234567";

        // A toolbar button given an action; licensed GPS subscribers given a range.
        Root(editor, "Toolbar Buttons").InvokeOnTreeNodeMenuItemClickedEvent("New Button");
        editor.SelectedTreeNode = Root(editor, "Toolbar Buttons").Nodes[0];
        // Index 2 in this combo box is expected to store the id of Actions.ActionList[1], as
        // checked after reload.
        Field<ComboBox>(editor.SelectedTreeNode.GetSettingsControl(), "actionSelectionComboBox").SelectedIndex = 2;
        editor.SelectedTreeNode = Root(editor, "Licensed GPS Subscribers");
        var seen = new List<string>();
        // Add opens the range form, which Answered fills with 100-109. The folder is null because
        // no folder dialog opens here.
        Answered(() => Call(Field<GPSSubscribersEditorControl>(editor.SelectedTreeNode.GetSettingsControl(), "gpsSubscribersEditorControl"), "btnAdd_Click", null, EventArgs.Empty), null, seen);

        // History logging: a missing folder refused, a fresh one accepted after the speed test form.
        editor.SelectedTreeNode = Root(editor, "History Logging");
        var history = editor.SelectedTreeNode.GetSettingsControl();
        // missing sits under a random directory that is never created. fresh is a new empty
        // directory.
        string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "none"), fresh = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        Answered(() => Call(history, "StorageLocationBrowse_Click", null, EventArgs.Empty), missing, seen);
        Assert.Contains("Insufficient privelages at this location.  Choose another location.", seen);
        // After the refusal the storage location stays empty.
        Assert.Equal("", Field<KryptonTextBox>(history, "StorageLocation").Text);
        Answered(() => Call(history, "StorageLocationBrowse_Click", null, EventArgs.Empty), fresh, seen);
        // A LoadingForm appears before the fresh folder is accepted.
        Assert.Contains("LoadingForm", seen);
        Assert.Equal(fresh, Field<KryptonTextBox>(history, "StorageLocation").Text);

        // Selecting General writes History Logging back before the settings are saved.
        editor.SelectedTreeNode = Root(editor, "General");
        // Ranges are compared as "min-max" strings, so only their values count, not object
        // identity.
        Assert.Equal(new[] { new SubscriberRangeSettings(100, 109) }.Select(r => r.Min + "-" + r.Max), settings.gpsSettings.LicenseSubscribers.Select(r => r.Min + "-" + r.Max));
        settings.SaveSettings();
        // A new object loaded from the same file proves the values went through disk rather than
        // memory.
        var reloaded = new DispatchFileSettings(settings.GetFilename());
        reloaded.LoadSettings();
        Assert.True(reloaded.settings.LockSelectedChannels);
        Assert.Equal(ProxyMode.Custom, reloaded.settings.ProxySettings.ProxyMode);
        Assert.Equal("127.0.0.1:3128", reloaded.settings.ProxySettings.CustomProxyAddress);
        Assert.Equal(new[] { "Default", "Alice", "New User" }, reloaded.settings.DispatchUsers);
        Assert.Equal(settings.Actions.ActionList[1].UID, reloaded.ToolbarButtons.Single().ActionId);
        Assert.Equal(fresh, reloaded.settings.HistoryLogging.Path);
        Assert.Contains(reloaded.ContactSettings.contactGroups.Single().contacts, c => c.contactType == ContactType.Mobile && c.phoneNumber == "5551234567");
    }

    /// <summary>The control that the form's hit test finds at the middle of the control, going down from the form.</summary>
    static Control HitAtMiddleOf(Control control)
    {
        // Converts the control's centre to screen coordinates, then descends from the form through
        // GetChildAtPoint until no child lies under that point. The deepest control found is
        // returned. If anything is drawn over the target, that control comes back instead, which
        // is what the callers' Assert.Same checks.
        Point screen = control.PointToScreen(new Point(control.Width / 2, control.Height / 2));
        Control hit = control.FindForm();
        for (Control child = hit; child != null; child = hit.GetChildAtPoint(hit.PointToClient(screen))) hit = child;
        return hit;
    }

    [Fact]
    public void GPSSubscribersCountTheLicenceLessTheIDsAndTheirButtonsAndTheFolderButtonTakeClicksWhereDrawn()
    {
        DispatchController console;
        SettingsEditorControl editor = Editor(License(true, 100), out console);
        // The range 2001-2002 holds 2 IDs, so a licence of 100 leaves 98 remaining.
        settings.gpsSettings.LicenseSubscribers = new[] { new SubscriberRangeSettings(2001, 2002) };
        editor.SelectedTreeNode = Root(editor, "Licensed GPS Subscribers");
        var ids = Field<GPSSubscribersEditorControl>(editor.SelectedTreeNode.GetSettingsControl(), "gpsSubscribersEditorControl");
        Assert.Equal("98 remaining ID's", Field<KryptonLabel>(ids, "lblLicenseStatus").Text);
        Field<KryptonListBox>(ids, "lstRanges").SelectedIndex = 0;
        var seen = new List<string>();
        // Add puts 100-109 first (selected), Edit keeps it, Remove takes it out.
        foreach (var button in new[] { Tuple.Create("btnAdd", 88), Tuple.Create("btnEdit", 88), Tuple.Create("btnRemove", 98) })
        {
            Control hit = HitAtMiddleOf(Field<KryptonButton>(ids, button.Item1));
            Assert.Same(Field<KryptonButton>(ids, button.Item1), hit);
            // The protected OnClick is invoked on the control the hit test found, so the click
            // lands where the button is drawn.
            Answered(() => Call(hit, "OnClick", EventArgs.Empty), null, seen);
            Assert.Equal(button.Item2 + " remaining ID's", Field<KryptonLabel>(ids, "lblLicenseStatus").Text);
        }

        editor.SelectedTreeNode = Root(editor, "History Logging");
        var history = editor.SelectedTreeNode.GetSettingsControl();
        Field<KryptonCheckBox>(history, "EnableLogging").Checked = true;
        // The folder is created under the base class's dir.
        string folder = Directory.CreateDirectory(Path.Combine(dir, "history")).FullName;
        Control browse = HitAtMiddleOf(Field<KryptonButton>(history, "StorageLocationBrowse"));
        Assert.Same(Field<KryptonButton>(history, "StorageLocationBrowse"), browse);
        Answered(() => Call(browse, "OnClick", EventArgs.Empty), folder, seen);
        Assert.Equal(folder, Field<KryptonTextBox>(history, "StorageLocation").Text);
    }

    [Fact]
    public void UnlicensedSectionsSayItAndOfferNoAdd()
    {
        DispatchController console;
        SettingsEditorControl editor = Editor(License(false, 0), out console);
        // Without a telemetry licence the root and every child carry the suffix, and none of them
        // offers menu items.
        SettingsTreeNode telemetry = Root(editor, "Telemetry (unlicensed)");
        Assert.All(telemetry.Nodes, n => Assert.EndsWith("(unlicensed)", n.Text));
        Assert.All(telemetry.Nodes, n => Assert.Empty(n.GetMenuItems()));
        Assert.NotNull(Root(editor, "GPS (unlicensed)"));
    }

    [Fact]
    public void WizardMakesAnAudioCallActionPageByPage()
    {
        DispatchController console;
        Editor(License(true, 10), out console);
        var action = new ActionControlSettings();
        // The wizard edits action in place and is given a read-only view of the console's client
        // manager.
        var wizard = (WizardForm)Shown(new WizardForm(action, settings, License(true, 10), new ClientManagerReadOnly(console.ClientManager)));
        Button next = Field<Button>(wizard, "btnNext"), back = Field<Button>(wizard, "btnBack"), finish = Field<Button>(wizard, "btnFinish");
        // Next stays disabled until a function is chosen.
        Assert.False(next.Enabled);

        Field<KryptonCheckButton>(wizard.CurrentPage, "AudioCallButton").Checked = true;
        // Checking a function button sets action.Function immediately, before Next is clicked.
        Assert.Equal(WizardControlFunction.AudioCall, action.Function);
        next.PerformClick();
        Assert.IsType<WizardAudioOptions>(wizard.CurrentPage);
        Field<KryptonCheckBox>(wizard.CurrentPage, "waitForFreeChannel").Checked = false;
        next.PerformClick();
        Assert.IsType<WizardAudioTones>(wizard.CurrentPage);
        back.PerformClick();
        // Going back shows the options page with its unchecked box kept.
        Assert.False(Field<KryptonCheckBox>(wizard.CurrentPage, "waitForFreeChannel").Checked);
        next.PerformClick();
        // Two clicks move from the options page past the tones page to the user and gateway page.
        next.PerformClick();
        Assert.IsType<WizardSelectUserAndGateway>(wizard.CurrentPage);
        // Finish is enabled only once both a user option and a gateway option are chosen.
        Assert.False(finish.Enabled);
        var userPage = Field<WizardSelectUser>(wizard.CurrentPage, "userPage");
        Field<KryptonRadioButton>(userPage, "selectedUser").Checked = true;
        Field<KryptonRadioButton>(Field<WizardSelectGateway>(wizard.CurrentPage, "gatewayPage"), "selectedChansOption").Checked = true;
        Assert.True(finish.Enabled);
        finish.PerformClick();
        Assert.Equal(DialogResult.OK, wizard.DialogResult);
        Assert.False(action.AudioSettings.AudioOptions.WaitForFreeChannel);
        Assert.Equal(WizardSelectUserMode.CurrentlySelected, action.AudioSettings.User.SelectedUserMode);
        // The finished settings must be accepted by ActionActivator.FromSettings.
        Assert.IsAssignableFrom<ActionActivator>(ActionActivator.FromSettings(action, console));
    }

    [Fact]
    public void WizardTextPageRefusesAnEmptyStaticText()
    {
        DispatchController console;
        Editor(License(true, 10), out console);
        var action = new ActionControlSettings();
        var wizard = (WizardForm)Shown(new WizardForm(action, settings, License(true, 10), new ClientManagerReadOnly(console.ClientManager)));
        Field<KryptonCheckButton>(wizard.CurrentPage, "TextButton").Checked = true;
        Field<Button>(wizard, "btnNext").PerformClick();
        Assert.IsType<WizardTextOptions>(wizard.CurrentPage);
        Field<KryptonRadioButton>(wizard.CurrentPage, "StaticTextOption").Checked = true;
        Field<KryptonTextBox>(wizard.CurrentPage, "staticText").Text = "  ";
        // Static text that is only whitespace keeps Next disabled.
        Assert.False(Field<Button>(wizard, "btnNext").Enabled);
        Field<KryptonTextBox>(wizard.CurrentPage, "staticText").Text = "On my way";
        Assert.True(Field<Button>(wizard, "btnNext").Enabled);
        Assert.Equal(WizardTextFunctionEnum.StaticText, action.TextSettings.TextOptions.TextFunction);
        Field<Button>(wizard, "btnNext").PerformClick();
        Field<KryptonRadioButton>(Field<WizardSelectUser>(wizard.CurrentPage, "userPage"), "selectedUser").Checked = true;
        Field<KryptonRadioButton>(Field<WizardSelectGateway>(wizard.CurrentPage, "gatewayPage"), "selectedChansOption").Checked = true;
        Field<Button>(wizard, "btnFinish").PerformClick();
        Assert.Equal(DialogResult.OK, wizard.DialogResult);
        Assert.Equal("On my way", action.TextSettings.TextOptions.StaticText);
        Assert.IsAssignableFrom<ActionActivator>(ActionActivator.FromSettings(action, console));
    }

    [Fact]
    public void AdvantechModuleKeepsItsStoredPort()
    {
        var panel = new AdvantechModuleSettingsControl();
        Shown(panel);
        panel.SettingsToForm(new TelemetryDeviceSettings("10.0.0.5", 5000));
        var saved = new TelemetryDeviceSettings("127.0.0.1", 502);
        panel.FormToSettings(saved);
        Assert.Equal("10.0.0.5", saved.IPAddress);
        Assert.Equal(5000, saved.Port);
    }

    [Fact]
    public void GPSPanelLoadsAHistoryLongerThanItsSpinnerClamped()
    {
        var gps = new GPSSettingsRootControl(new GPSFileSettings { MinutesToTrackRoutes = 3000 });
        var saved = new GPSFileSettings();
        gps.FormToSettings(saved);
        // 3000 minutes loaded into the panel comes back as 2880 (48 hours), the value the spinner
        // holds.
        Assert.Equal(2880, saved.MinutesToTrackRoutes);
    }
}

[Collection("Console")]
public class SettingsEditorMapSections : GuiTestBase
{
    [Fact]
    public void GeofenceGetsAConditionAndAPresetItsNameWhileEverySectionShows()
    {
        DispatchFileSettings settings = null;
        // One geofence and the preset "Home" are added before the editor is built, so both appear
        // as child nodes.
        var console = Console(0, s => { settings = s; s.gpsSettings.AddGeofence(new GeoFenceData()); s.gpsSettings.AddPreset(new GPSViewPreset("Home", 39.5, -98.35, 8)); }, To(StandIn()));
        var editor = (SettingsEditorControl)Shown(new SettingsEditorControl(settings, new DispatchLicenseSettings(false, 0, true, 10, true, true, null), console)).Controls[0];
        // Every root and each of its direct children is visited.
        foreach (SettingsTreeNode node in editor.RootNodes.SelectMany(n => new[] { n }.Concat(n.Nodes)))
        {
            editor.SelectedTreeNode = node;
            // Pending messages are processed so the panel has been updated before it is checked.
            // FirstOrDefault yields null for an empty panel, which fails Assert.Same.
            Application.DoEvents();
            Assert.Same(node.GetSettingsControl(), Field<Panel>(editor, "panel").Controls.Cast<Control>().FirstOrDefault());
        }

        GeoFenceNode fence = (GeoFenceNode)Root(editor, "Geofences").Nodes[0];
        // The fence's first context menu item adds one condition, whose hit test defaults to
        // INSIDE.
        fence.ContextMenu.MenuItems[0].PerformClick();
        Assert.IsType<FenceConditionNode>(fence.Nodes.Single());
        Assert.Equal(HitTestType.INSIDE, settings.gpsSettings.geofences[0].fenceConditionData.Single().HitTest);

        editor.SelectedTreeNode = Root(editor, "View Presets").Nodes[0];
        ((ViewPresetEditorControl)editor.SelectedTreeNode.GetSettingsControl()).SetNameField("Depot");
        editor.SelectedTreeNode = Root(editor, "General");
        // The new name reaches the settings only after another node is selected.
        Assert.Equal("Depot", settings.gpsSettings.PresetsCopy.Single().presetName);
    }

    [Fact]
    public void GeofencesRootAddsAPolygonAndARouteFenceAndThePolygonsConditionMailsAfterARestart()
    {
        DispatchFileSettings settings = null;
        string mails = Path.Combine(dir, "mail");
        int port = SmtpStandIn(mails);
        Gateway gateway = StandIn();
        var console = Console(0, s =>
        {
            settings = s;
            s.ContactSettings.smtpClientSettings = new SMTPClientSettings { mailServer = "127.0.0.1", port = port, senderEmailAddress = "console@example.com" };
            var group = new ContactGroup(5, "Yard crew");
            group.contacts.Add(new SettingsContact { emailAddress = "chief@example.com" });
            // Group id 5 with one e-mail contact; the conditions below check this id.
            s.ContactSettings.contactGroups.Add(group);
        }, To(gateway));
        var editor = (SettingsEditorControl)Shown(new SettingsEditorControl(settings, console.GetLicense(), console)).Controls[0];

        // Each menu item adds its kind of fence, selected, with an inside condition mailing the group within 0 minutes.
        foreach (string item in new[] { "Add Polygon Fence", "Add Route Fence" })
        {
            editor.NodeMenu(Root(editor, "Geofences")).Items.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick();
            // A fence added from the menu becomes the selected node.
            var fence = (GeoFenceNode)editor.SelectedTreeNode;
            Assert.True(fence.OnLabelEdit(item == "Add Route Fence" ? "Route" : "Yard"));
            // The route width is given in miles; at reload it is checked in kilometres.
            if (item == "Add Route Fence") Field<KryptonNumericUpDown>(fence.GetSettingsControl(), "spnWidthMiles").Value = 0.5m;
            fence.ContextMenu.MenuItems[0].PerformClick();
            editor.SelectedTreeNode = fence.Nodes.Single();
            var condition = editor.SelectedTreeNode.GetSettingsControl();
            Field<KryptonNumericUpDown>(condition, "spnTimeInState").Value = 0;
            Field<EmailContactList>(condition, "lstContactGroups").SetChecked(new[] { 5 });
        }
        Assert.IsType<GeoFencePolygonEditorControl>(Root(editor, "Geofences").Nodes[0].GetSettingsControl());
        Assert.IsType<GeoFenceRouteEditorControl>(Root(editor, "Geofences").Nodes[1].GetSettingsControl());

        // OK, then a restart on the saved settings: the fences come back, each with its editor, and a fix inside the polygon mails.
        editor.CommitSelected();
        settings.SaveSettings();
        // The first console is disposed before a second one is started on the saved file and the
        // same dir.
        console.Dispose();
        var saved = new DispatchFileSettings(settings.GetFilename());
        saved.LoadSettings();
        var restarted = Own(new DispatchController(saved, console.GetLicense(), dir));
        var fences = Root((SettingsEditorControl)Shown(new SettingsEditorControl(saved, restarted.GetLicense(), restarted)).Controls[0], "Geofences").Nodes;
        Assert.Equal(new[] { "Yard", "Route" }, fences.Select(n => n.Text));
        Assert.IsType<GeoFencePolygonEditorControl>(fences[0].GetSettingsControl());
        Assert.IsType<GeoFenceRouteEditorControl>(fences[1].GetSettingsControl());
        Assert.All(fences, f => Assert.IsType<FenceConditionNode>(f.Nodes.Single()));
        // 0.5 miles × 1.609344 = 0.804672 km, compared to 6 decimal places.
        Assert.Equal(0.5 * 1.609344, ((GeoFenceRouteData)((GeoFenceNode)fences[1]).SettingsObject).SizeInKilometers, 6);
        // Waits until two subscriber statuses are known before the fix is sent.
        Until(() => restarted.DispatchSubscriberList.GetAllUserStatuses().Length == 2);
        gateway.Execute("gps 1001 39.9 -98.35 10");
        string mail = Path.Combine(mails, "message-1.eml");
        Until(() => File.Exists(mail));
        Assert.Contains("chief@example.com", File.ReadAllText(mail));
        Assert.Contains("On Geo-Fence: Yard", File.ReadAllText(mail));
    }

    /// <summary>
    /// Same lookup as in SettingsEditorTests: Single throws unless exactly one root has this text.
    /// </summary>
    static SettingsTreeNode Root(SettingsEditorControl editor, string text)
    {
        return editor.RootNodes.Single(n => n.Text == text);
    }
}
