/*
 * Checks the Quick Map's right-click reports and the GPS settings edited in the settings dialog,
 * against the main window from ConsoleWindowTestBase. Report opens a report through the map's
 * menu, confirms the default 24-hour dialog and returns the archive viewer once its search is
 * done. The report tests send fixes, flush the archive and select a user, in that order, before
 * opening reports. The settings test shows that a mail server, a licensed range, a view preset and
 * a fence condition take effect without a restart. It checks this through the warnings list, the
 * map status, the presets button and a mail file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using DatabaseViewer;
using DBManagerLib;
using GatewayStandIn;
using GPSDisplay;
using SelvoRix;
using SettingsEditor;
using SettingsEditor.TreeNodes;
using SettingsEditor.UserControls;
using TurboVUi;
using Xunit;

/// <summary>The Quick Map's reports and the settings dialog's GPS settings, from the console's main window on the gateway stand-in.</summary>
[Collection("Console")]
public class QuickMapReportTests : ConsoleWindowTestBase
{
    /// <summary>The report from the map's right-click menu for 24 hours; the viewer it opens, once its search is done.</summary>
    DatabaseViewerForm Report(GPSMapControl map, string report)
    {
        // The right mouse-up at (10, 10) goes straight to the map's handler, which opens the popup
        // that holds Quick Reports.
        Call(map, "map_MouseUp", map.Map, new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0));
        var popup = Field<ContextMenuStrip>(map, "rightclickPopup");
        var reports = popup.Items.OfType<ToolStripMenuItem>().Single(i => i.Text.StartsWith("Quick Reports"));
        Boxed(() => reports.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == report).PerformClick(), handle: f =>
        {
            // The time dialog offers 24 hours before OK is set.
            Assert.Equal(24, ((QuickReportsTimeDialog)f).HoursHistoryToExamine);
            f.DialogResult = DialogResult.OK;
            return true;
        });
        // The popup is closed so that the next report can open a fresh one.
        popup.Close();
        // The viewer from an earlier report stays open, so Last picks the one this click opened.
        var viewer = Own(Application.OpenForms.OfType<DatabaseViewerForm>().Last());
        var result = Field<DatabaseQueryResult>(viewer, "result");
        // Waits for the search timer to stop, and then for the first page when there are records
        // to load.
        Until(() => !Field<Timer>(viewer, "timerSearch").Enabled && (result.RecordsFound == 0 || Field<bool>(viewer, "firstPageLoaded")));
        return viewer;
    }

    [Fact]
    public void PositionAndStoppedReportsOpenTheArchiveViewerOnTheSelectedUsersFixesAndStop()
    {
        Gateway gateway = StandIn();
        ConsoleForm form = Window(s => s.gpsSettings.LicenseSubscribers = new[] { new SubscriberRangeSettings(1001, 1002) }, To(gateway));
        Until(() => console.DispatchSubscriberList.GetUserStatus(Unit2) != null);

        // Unit 1 drives, then stands (a stop); Unit 2's fix comes last, after all of Unit 1's events reached the archive.
        gateway.Execute("gps 1001 45.05 -121.95 10");
        // A speed of 0 after a moving fix gives Unit 1 a stop.
        gateway.Execute("gps 1001 45.06 -121.95 0");
        gateway.Execute("gps 1002 45.07 -121.95 10");
        // Unit 2's fix is sent last. Once it is known, Unit 1's earlier events have been handled,
        // and the flush writes them out.
        Until(() => console.GPSController.GetGPSUserFor(Unit2) != null);
        console.DBManager.FlushQueue();

        Menu(form, "Quick Map");
        var map = Field<GPSMapControl>(Own(Application.OpenForms.OfType<GPSForm>().Single()), "map");
        // The reports cover the selected user, so Unit 1 is selected before either report is
        // opened.
        console.SelectedUser = Unit1;
        var fixes = Field<HistoryEventListControl>(Report(map, "Position Report"), "lstDatabaseView").HistoryEvents.Select(w => w.HistoryEvent).ToArray();
        // Exactly Unit 1's two fixes appear. Unit 2's fix is left out, and so is any event of
        // another type.
        Assert.Equal(2, fixes.Length);
        Assert.All(fixes, e => Assert.True(e.GetType() == typeof(GPSHistoryEventV2) && e.user.IsEqualTo(Unit1)));
        var stop = Field<HistoryEventListControl>(Report(map, "Stopped Report"), "lstDatabaseView").HistoryEvents.Single().HistoryEvent;
        Assert.True(stop is StopHistoryEvent && stop.user.IsEqualTo(Unit1));
    }

    [Fact]
    public void AClosedQuickMapLeavesTheGPSEngine()
    {
        ConsoleForm form = Window(null);
        Menu(form, "Quick Map");
        var quickMap = Own(Application.OpenForms.OfType<GPSForm>().Single());
        var map = Field<GPSMapControl>(quickMap, "map");
        // Lists the targets of the controller's private _OnHistoryEventUpdate delegate. The field
        // is null when nothing is subscribed, which yields an empty array.
        Func<object[]> handlers = () => Field<Delegate>(console.GPSController, "_OnHistoryEventUpdate")?.GetInvocationList().Select(d => d.Target).ToArray() ?? new object[0];
        // An open Quick Map's control is subscribed to the controller's history events.
        Assert.Contains(map, handlers());
        quickMap.Close();
        Assert.True(map.IsDisposed);
        // Closing the form disposes the control and removes it from the delegate, so the
        // controller no longer holds it.
        Assert.DoesNotContain(map, handlers());
    }

    [Fact]
    public void ASMTPServerLicensedRangePresetAndFenceConditionOkdInSettingsApplyWithoutARestart()
    {
        string mails = Path.Combine(dir, "mail");
        // The SMTP receiver is handed the mail folder, and its port is typed into the settings
        // below.
        int port = SmtpStandIn(mails);
        Gateway gateway = StandIn();
        ConsoleForm form = Window(s =>
        {
            // Group id 5 is what the fence condition checks further down.
            var group = new ContactGroup(5, "Yard crew");
            group.contacts.Add(new SettingsContact { emailAddress = "chief@example.com" });
            s.ContactSettings.contactGroups.Add(group);
            s.gpsSettings.AddPreset(new GPSViewPreset("West", 45, -122, 6));
        }, To(gateway));
        Until(() => console.DispatchSubscriberList.GetAllUserStatuses().Length == 2);
        // UpdateAll recomputes the warnings. With no licensed GPS range yet, the GPS licence
        // warning is present.
        console.SystemWarningUpdater.UpdateAll();
        Assert.Contains(console.SystemWarningList.GetWarnings(), w => w.Message.StartsWith("No subscribers licensed for GPS"));

        // Settings: the SMTP stand-in as mail server, a licensed range, a view preset named Depot, and a polygon fence
        // (in the middle of the USA) whose inside condition mails the group at once; OK.
        Boxed(() => Menu(form, "Settings..."), handle: f =>
        {
            var editor = f.Controls.OfType<SettingsEditorControl>().Single();
            editor.SelectedTreeNode = editor.RootNodes.Single(n => n.Text == "E-Mail & Text Alerts");
            var smtp = editor.SelectedTreeNode.GetSettingsControl();
            Field<TextBox>(smtp, "txtServer").Text = "127.0.0.1";
            Field<NumericUpDown>(smtp, "numPort").Value = port;
            Field<TextBox>(smtp, "txtSender").Text = "console@example.com";
            // The licensed range is set on console.Settings directly while the dialog is open, not
            // through an editor control.
            console.Settings.gpsSettings.LicenseSubscribers = new[] { new SubscriberRangeSettings(1001, 1002) };
            editor.RootNodes.Single(n => n.Text == "View Presets").InvokeOnTreeNodeMenuItemClickedEvent("Add View Preset");
            ((ViewPresetEditorControl)editor.SelectedTreeNode.GetSettingsControl()).SetNameField("Depot");
            editor.NodeMenu(editor.RootNodes.Single(n => n.Text == "Geofences")).Items.Cast<ToolStripItem>().Single(i => i.Text == "Add Polygon Fence").PerformClick();
            var fence = (GeoFenceNode)editor.SelectedTreeNode;
            // The fence's first menu item adds a condition, which becomes the fence's only child
            // node.
            fence.ContextMenu.MenuItems[0].PerformClick();
            editor.SelectedTreeNode = fence.Nodes.Single();
            // A time in state of 0 lets the condition fire on the first fix inside the fence.
            Field<KryptonNumericUpDown>(editor.SelectedTreeNode.GetSettingsControl(), "spnTimeInState").Value = 0;
            Field<EmailContactList>(editor.SelectedTreeNode.GetSettingsControl(), "lstContactGroups").SetChecked(new[] { 5 });
            f.DialogResult = DialogResult.OK;
            return true;
        });

        // The licence warning is gone and the next Quick Map has licensed subscribers; it lists the preset, and choosing
        // it goes there.
        console.SystemWarningUpdater.UpdateAll();
        Assert.DoesNotContain(console.SystemWarningList.GetWarnings(), w => w.Message.StartsWith("No subscribers licensed for GPS"));
        Menu(form, "Quick Map");
        var quickMap = Own(Application.OpenForms.OfType<GPSForm>().Single());
        var status = Field<GPSSubscriberStatusCtrl>(Field<GPSMapControl>(quickMap, "map"), "gpsSubscriberStatus");
        // Once the range applies, the status text changes from the unlicensed text.
        Until(() => status.AddressText != "No Subscribers Licensed");
        var presets = Field<ViewPresetButton>(quickMap, "btnViewPresets").Button;
        Call(presets, "OnClick", EventArgs.Empty);
        Field<ContextMenuStrip>(presets.KryptonContextMenu, "strip").Items.Cast<ToolStripItem>().Single(i => i.Text == "Depot").PerformClick();
        // Depot is compared with CENTER_OF_USA to 3 decimal places, where the constant's X is used
        // as the latitude.
        Assert.Equal(Constants.CENTER_OF_USA.X, Field<GPSMapControl>(quickMap, "map").Map.Position.Lat, 3);

        // The next fix inside the fence mails the group.
        gateway.Execute("gps 1001 39.9 -98.35 10");
        string mail = Path.Combine(mails, "message-1.eml");
        // The first message file must contain the fence event for the new fence, which keeps its
        // default name.
        Until(() => File.Exists(mail) && File.ReadAllText(mail).Contains("On Geo-Fence: New Geofence"));
        Assert.Contains("To: chief@example.com", File.ReadAllText(mail));
    }
}
