/*
 * Tests the console's start and its main window: the missing-licence message, adding a gateway
 * through its dialog, calls, texts, missed calls, map fixes, toolbar buttons from the settings
 * editor and the wizard, and the archive viewer. ConsoleWindowTestBase builds the window from the
 * helper Console(...) and keeps its controller in console for the tests. Menu clicks a menu entry
 * by its text. Later steps depend on earlier ones: the call is placed before the archive search,
 * and the gateway row is ticked before the wizard uses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Ribbon;
using ComponentFactory.Krypton.Toolkit;
using DatabaseViewer;
using DBManagerLib;
using GatewayStandIn;
using GMap.NET;
using GPSDisplay;
using SelvoRix;
using SelvoRix.Config_Wizard;
using SelvoRix.Config_Wizard.GUI;
using SelvoRix.UserListDockingPanel;
using Selravel.DispatchCore.UI.Subscribers.SubscriberList;
using Selravel.GUI;
using SettingsEditor;
using TurboVUi;
using XPTable.Models;
using Xunit;

/// <summary>The console's main window on a console with an archive, and its menu.</summary>
public abstract class ConsoleWindowTestBase : GuiTestBase
{
    /// <summary>
    /// Set by Window. The tests, and subclasses such as QuickMapReportTests, read it only after
    /// calling Window.
    /// </summary>
    protected DispatchController console;

    protected ConsoleForm Window(Action<DispatchFileSettings> configure, params GatewayConnectionSettings[] gateways)
    {
        DispatchFileSettings settings = null;
        // Console hands its settings object to this callback, and the callback keeps a reference
        // to it, so the form is built on the very object the controller uses. configure runs
        // inside the callback, before the controller is made.
        console = Console(0, s => { settings = s; if (configure != null) configure(s); }, gateways);
        return (ConsoleForm)Shown(new ConsoleForm(settings, console.GetLicense(), console));
    }

    protected static void Menu(Form form, string item)
    {
        // Only items one level under the top-level menus are searched. Single throws if no item,
        // or more than one item, carries that text.
        form.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripItem>()).Single(i => i.Text == item).PerformClick();
    }
}

/// <summary>The console's start and main window, on the gateway stand-in on 127.0.0.1.</summary>
[Collection("Console")]
public class ConsoleWindowTests : ConsoleWindowTestBase
{
    /// <summary>
    /// Sends only a down or only an up event, so a press can be held across waits, as PTT buttons
    /// need.
    /// </summary>
    static void Press(Control button, bool down)
    {
        Call(button, down ? "OnMouseDown" : "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
    }

    [Fact]
    public void WithoutALicenceMainShowsTheMessageAndEnds()
    {
        // The licence question is answered No, after which Main returns with no window. The
        // assertion compares the question box's text.
        Assert.Equal("Missing software license: there is no License.key next to the program. Import a software license?", Boxed(SelvoRix.Program.Main, answer: DialogResult.No));
    }

    [Fact]
    public void OpensOnTheSettingsGatewayAndConnectsOneAddedThroughTheDialog()
    {
        // Only the first gateway is in the settings. The second is used only through the Add
        // Gateway dialog.
        Gateway first = StandIn(), second = StandIn();
        ConsoleForm form = Window(null, To(first));
        var list = Field<TurboVUiGroupListView>(form, "subscribers");
        Until(() => list.GetSubscriberItem(Unit1) != null && list.GetSubscriberItem(Unit2) != null);
        RowCollection rows = Field<Table>(form, "gateways").TableModel.Rows;
        // Cells[3] holds the connection state. The first gateway has to come up as primary before
        // another one is added.
        Until(() => rows.Count == 1 && rows[0].Cells[3].Text.StartsWith("Connected (Pri)"));

        Boxed(() => Menu(form, "Add Gateway..."), handle: f =>
        {
            Field<IPAddressControl>(f, "gatewayTxt").Text = "127.0.0.1";
            Field<KryptonNumericUpDown>(f, "portNumber").Value = second.Port;
            Field<KryptonTextBox>(f, "passwordTxt").Text = "secret";
            // The handler is called directly with the typed address, port and password, in place
            // of a real button click.
            Call(f, "addButton_Click", null, EventArgs.Empty);
            return true;
        });
        // The new gateway gets the second row, its address cell shows At(second.Port), and it also
        // connects as primary.
        Until(() => rows.Count == 2 && rows[1].Cells[1].Text == At(second.Port) && rows[1].Cells[3].Text.StartsWith("Connected (Pri)"));
        // The added gateway is written to the settings file at index 1, after the one from the
        // start.
        Assert.Equal(At(second.Port), SelvoRix.Program.LoadSettings(dir).gateways[1].address);
    }

    [Fact]
    public void CallsAndTextsTheSelectedSubscriberKeepsMissedCallsAndMapsFixes()
    {
        Gateway gateway = StandIn();
        // GPS is licensed for 1001–1002, so the map shows Unit 1's fix further down.
        ConsoleForm form = Window(s => s.gpsSettings.LicenseSubscribers = new[] { new SubscriberRangeSettings(1001, 1002) }, To(gateway));
        var list = Field<TurboVUiGroupListView>(form, "subscribers");
        Until(() => list.GetSubscriberItem(Unit2) != null);

        // A click on Unit 1's row selects it; PTT calls it.
        var view = list.GetGroupByName(Gateway.Name).SubscriberListView;
        // Finds Unit 1's row index for the click. Index 1, for example, gives y = 1 × 24 + 5 = 29
        // at x = 30.
        int row = Array.FindIndex(view.GetAllSubscribers(), i => i.User.IsEqualTo(Unit1));
        Call(view, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 30, row * 24 + 5, 0));
        Assert.True(Unit1.IsEqualTo(console.SelectedUser));
        Press(Field<KryptonButton>(form, "btnPTT"), true);
        Until(() => Log.Contains("Dispatch asks to transmit to 1001 Unit 1: granted"));
        // The PTT chirp's DirectSound player takes the window's handle (under Mono the process has no main-window
        // handle). Without it the player throws on the thread pool, which ends the program; the test host
        // (legacyUnhandledExceptionPolicy) would carry on, so the handle is checked here.
        Assert.Equal(form.Handle, SlimDirectSoundAudio.DSPlayer.WindowHandle);
        Press(Field<KryptonButton>(form, "btnPTT"), false);
        Until(() => Log.Contains("Dispatch ended its transmit"));

        // Unit 2 calls: shown receiving, then, unanswered, a missed call.
        gateway.Execute("call 1002 1");
        // The receive icon shows while the call is running. The missed-call entry is awaited only
        // after it, once nobody has answered.
        Until(() => list.GetSubscriberItem(Unit2).StatusIcons.ToArray().Any(i => (string)((AbstractStatusIcon)i).Tag == "rxCallTag"));
        Until(() => Field<ListBox>(form, "missedCalls").Items.Cast<User>().Any(u => u.IsEqualTo(Unit2)));

        // btnText_Click opens the text dialog. The handler sets the message and OK, and the text
        // goes to the selected Unit 1.
        Boxed(() => Call(form, "btnText_Click", null, EventArgs.Empty), handle: f =>
        {
            Field<TextBox>(f, "textBox").Text = "hello console";
            f.DialogResult = DialogResult.OK;
            return true;
        });
        Until(() => Log.Contains("text from Dispatch to 1001 Unit 1: hello console"));

        Menu(form, "Quick Map");
        var map = Field<GPSMapControl>(Own(Application.OpenForms.OfType<GPSForm>().Single()), "map");
        // The map is zoomed and centred on the fix's coordinates, so the converted local point
        // lies inside the control and the hit test can find the marker.
        map.Map.Zoom = 12;
        map.Map.Position = new PointLatLng(45.05, -121.95);
        gateway.Execute("gps 1001 45.05 -121.95 10");
        GPoint p = map.Map.FromLatLngToLocal(new PointLatLng(45.05, -121.95));
        Until(() => map.HitTestUsers((int)p.X, (int)p.Y).Any(m => m.GPSUser.User.IsEqualTo(Unit1)));
    }

    [Fact]
    public void SettingsAndWizardMakeToolbarButtonsAndTheArchiveViewerFindsTheCall()
    {
        Gateway gateway = StandIn();
        ConsoleForm form = Window(null, To(gateway));
        // Waits until both users have a status, so that the settings editor and the wizard can
        // list them.
        Until(() => console.DispatchSubscriberList.GetAllUserStatuses().Length == 2);
        var toolbar = Field<KryptonRibbonGroup>(form, "toolbar");

        // A toolbar button on the All-Call action, saved for the next start and shown at once.
        Boxed(() => Menu(form, "Settings..."), handle: f =>
        {
            var editor = f.Controls.OfType<SettingsEditorControl>().Single();
            var root = editor.RootNodes.Single(n => n.Text == "Toolbar Buttons");
            root.InvokeOnTreeNodeMenuItemClickedEvent("New Button");
            editor.SelectedTreeNode = root.Nodes[0];
            // Choosing entry 2 is checked below as ActionId 2 in the saved file.
            Field<ComboBox>(editor.SelectedTreeNode.GetSettingsControl(), "actionSelectionComboBox").SelectedIndex = 2;
            f.DialogResult = DialogResult.OK;
            return true;
        });
        Assert.Equal(2u, SelvoRix.Program.LoadSettings(dir).ToolbarButtons.Single().ActionId);
        // The new button appears on the toolbar at once, without a restart.
        Assert.Single(toolbar.Items);

        // The wizard: a call to the selected user on the selected gateway (the table's ticked row), on a new button.
        console.SelectedUser = Unit1;
        // The gateways table must hold its row before Click ticks it. The wizard's "selected
        // channels" option reads that tick.
        Until(() => Field<Table>(form, "gateways").TableModel.Rows.Count == 1);
        ConsoleGatewayAndGpsTests.Click(Field<Table>(form, "gateways"), 0, 0);
        Boxed(() => Menu(form, "Action Wizard..."), handle: f =>
        {
            var wizard = (WizardForm)f;
            Field<KryptonCheckButton>(wizard.CurrentPage, "AudioCallButton").Checked = true;
            // Three Next clicks lead from the call type to the page that holds the user and
            // gateway choices.
            for (int i = 0; i < 3; i++) Field<Button>(wizard, "btnNext").PerformClick();
            Field<KryptonRadioButton>(Field<WizardSelectUser>(wizard.CurrentPage, "userPage"), "selectedUser").Checked = true;
            Field<KryptonRadioButton>(Field<WizardSelectGateway>(wizard.CurrentPage, "gatewayPage"), "selectedChansOption").Checked = true;
            Field<Button>(wizard, "btnFinish").PerformClick();
            return true;
        });
        // The settings-editor button holds Items[0], so the wizard's button is Items[1]. Its
        // control is taken out of the ribbon wrapper so that it can be pressed.
        var button = ((CustomRibbonFeature)((KryptonRibbonGroupTriple)toolbar.Items[1]).Items.Single()).CustomControl;
        Press(button, true);
        Until(() => Log.Contains("Dispatch asks to transmit to 1001 Unit 1: granted"));
        Press(button, false);
        Until(() => Log.Contains("Dispatch ended its transmit"));

        // The archive viewer on the console's archive finds the call.
        Menu(form, "Archive Viewer");
        var viewer = Own(Application.OpenForms.OfType<DatabaseViewerForm>().Single());
        Assert.Equal(console.DBHistoryPath, viewer.DatabaseManager.RootPath);
        // Each round flushes the archive queue, runs the search and waits until it has finished.
        // The round repeats until an audio event from the call is listed, since writing to the
        // archive may lag.
        Until(() =>
        {
            console.DBManager.FlushQueue();
            Call(viewer, "btnSearch_Click", null, EventArgs.Empty);
            var result = Field<DatabaseQueryResult>(viewer, "result");
            Until(() => !Field<Timer>(viewer, "timerSearch").Enabled && (result.RecordsFound == 0 || Field<bool>(viewer, "firstPageLoaded")));
            return Field<HistoryEventListControl>(viewer, "lstDatabaseView").HistoryEvents.Any(w => w.HistoryEvent is AudioHistoryEventV2);
        });
    }
}
