using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using GatewayStandIn;
using GMap.NET;
using GPSDisplay;
using GPSDisplay.MapGUI;
using GPSHandler;
using SelvoRix;
using SelvoRix.UserListDockingPanel;
using Selravel.DispatchCore.UI.Subscribers.SubscriberList;
using SettingsEditor;
using XPTable.Models;
using Xunit;

/// <summary>The main window's gateway table and its menu, its GPS panels and its General settings, on the gateway stand-in.</summary>
[Collection("Console")]
public class ConsoleGatewayAndGpsTests : ConsoleWindowTestBase
{
    /// <summary>A press and release of the button on the table's cell.</summary>
    internal static void Click(Table table, int row, int column, MouseButtons button = MouseButtons.Left)
    {
        // bodyRect and colX are the table's private body area and column left edges. The point
        // lands 3 px inside the cell's top-left corner; for row 0, column 9 it is (body.X +
        // colX[9] + 3, body.Y + 3). Rows are assumed to share RowHeight, with no scrolling.
        Rectangle body = Field<Rectangle>(table, "bodyRect");
        var e = new MouseEventArgs(button, 1, body.X + Field<int[]>(table, "colX")[column] + 3, body.Y + row * table.TableModel.RowHeight + 3, 0);
        // The press and the release use the same arguments, so both land on the same cell.
        Call(table, "OnMouseDown", e);
        Call(table, "OnMouseUp", e);
    }

    static void MenuItem(Table table, string item)
    {
        // Single throws unless exactly one item has this text. PerformClick runs the item's
        // handler synchronously.
        table.ContextMenuStrip.Items.OfType<ToolStripItem>().Single(i => i.Text == item).PerformClick();
    }

    static bool Connected(RowCollection rows, string how, int port)
    {
        // This requires exactly one row, with the loopback address and port in column 1 and a
        // column 3 status that starts with "Connected (Pri" or "Connected (Sec".
        return rows.Count == 1 && rows[0].Cells[1].Text == At(port) && rows[0].Cells[3].Text.StartsWith("Connected (" + how + ")");
    }

    [Fact]
    public void GatewayBoxesSelectForTransmitAndSwitchRecordPlayAndTextsKeptAfterARestart()
    {
        Gateway gateway = StandIn();
        Table table = Field<Table>(Window(null, To(gateway)), "gateways");
        Until(() => Connected(table.TableModel.Rows, "Pri", gateway.Port));
        var row = (ClientTableRow)table.TableModel.Rows[0];
        SharedClientProperties properties = SharedClientProperties.GetProperties(row.ClientStatus.Client);

        // Column 0 selects the gateway for transmit. The selected client is the same properties
        // object that the row holds.
        Click(table, 0, 0);
        Assert.Same(properties, console.GetSelectedClients().Single());

        // Texts unticked holds a text back (the fix sent after it arrives); ticked again, the next one comes through.
        Click(table, 0, 9);
        gateway.Execute("text 1001 held back");
        gateway.Execute("gps 1001 45.05 -121.95 10");
        Until(() => console.GPSController.GetGPSUserFor(Unit1) != null);
        // The fix was sent after the held text and has already arrived, so the empty history means
        // the text was dropped, not delayed.
        Assert.Empty(console.TMSHistory.GetMessages());
        Click(table, 0, 9);
        gateway.Execute("text 1001 let through");
        Until(() => console.TMSHistory.GetMessages().Any(m => m.Message.Text == "let through"));

        // Record, Play and Texts unticked: the gateway's properties, saved, and shown so after a restart.
        foreach (int column in new[] { 7, 8, 9 }) Click(table, 0, column);
        // All three conditions are checked at once: recording must be off, the radio muted and
        // texts off. Any one wrong value fails the test.
        Assert.False(properties.AllowRecording || !properties.VolumeMuted || properties.AllowTexts);
        // The settings are read back from the file in dir, independently of the open window.
        SharedProperties saved = SelvoRix.Program.LoadSettings(dir).gateways[0].properties;
        Assert.False(saved.allowRecording || !saved.radioMute || saved.allowTexts);
        // The second window loads its gateways from the saved file. Its rows fill asynchronously,
        // hence the wait.
        RowCollection again = Field<Table>(Window(s => s.LoadSettings()), "gateways").TableModel.Rows;
        Until(() => again.Count == 1);
        Assert.All(new[] { 7, 8, 9 }, c => Assert.False(again[0].Cells[c].Checked));
    }

    [Fact]
    public void GatewayMenuMovesToTheSecondaryAndEditsTheGatewayKeptAfterARestart()
    {
        Gateway primary = StandIn(), secondary = StandIn(), moved = StandIn();
        Table table = Field<Table>(Window(null, To(At(primary.Port), "secret", At(secondary.Port))), "gateways");
        RowCollection rows = table.TableModel.Rows;
        Until(() => Connected(rows, "Pri", primary.Port));

        // A right click on the address cell opens the row's context menu.
        Click(table, 0, 1, MouseButtons.Right);
        MenuItem(table, "Secondary");
        // Column 4 shows which endpoint is in use once the connection has moved.
        Until(() => Connected(rows, "Sec", secondary.Port) && rows[0].Cells[4].Text == "Secondary");

        // Edit...: the dialog on the gateway, moved to another port without a secondary.
        string ok = null, address = null;
        // Boxed runs the menu action and passes the dialog it opens to handle. Calling
        // addButton_Click directly commits the edited values.
        Boxed(() => MenuItem(table, "Edit..."), handle: f =>
        {
            ok = ((AddGatewayForm)f).OKButtonText;
            address = ((AddGatewayForm)f).Address.ToString();
            Field<KryptonCheckBox>(f, "secondaryCheckbox").Checked = false;
            Field<KryptonNumericUpDown>(f, "portNumber").Value = moved.Port;
            Call(f, "addButton_Click", null, EventArgs.Empty);
            return true;
        });
        // For an existing gateway the dialog labels its button "Save". It is prefilled with the
        // primary's address, not the secondary that is in use.
        Assert.Equal("Save", ok);
        Assert.Equal(At(primary.Port), address);
        Until(() => Connected(rows, "Pri", moved.Port));
        Assert.Equal(At(moved.Port), SelvoRix.Program.LoadSettings(dir).gateways[0].address);
        RowCollection again = Field<Table>(Window(s => s.LoadSettings()), "gateways").TableModel.Rows;
        Until(() => Connected(again, "Pri", moved.Port));
    }

    [Fact]
    public void GPSStatusTableListsAFixWithItsSpeedAndItsDoubleClickSelectsTheSubscriberAndBringsItIntoViewOnTheQuickMap()
    {
        Gateway gateway = StandIn();
        ConsoleForm form = Window(null, To(gateway));
        Table table = Field<Table>(Field<SubscriberGPSStatusControl>(form, "gpsStatus"), "gpsStatusTable");
        // Both subscribers are listed before the map opens.
        Until(() => console.DispatchSubscriberList.GetAllUserStatuses().Length == 2);
        Menu(form, "Quick Map");
        // Own registers the form opened by the menu, so it is disposed after the test.
        var map = Field<GPSMapControl>(Own(Application.OpenForms.OfType<GPSForm>().Single()), "map");

        gateway.Execute("gps 1002 45.05 -121.95 10");
        Until(() => table.TableModel.Rows.OfType<GPSStatusRow>().Any(r => r.LastStatus.User.IsEqualTo(Unit2) && r.Cells[0].Text == "Unit 2"));
        // The fix was sent with speed 10, so the speed column 4 of the only row reads in mph.
        Assert.Equal("10 MPH", table.TableModel.Rows[0].Cells[4].Text);
        Rectangle body = Field<Rectangle>(table, "bodyRect");
        // A double click 3 px inside the body hits row 0, which is the only fix, Unit 2's.
        Call(table, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, body.X + 3, body.Y + 3, 0));
        Assert.True(Unit2.IsEqualTo(console.SelectedUser));
        // The map is centred on the fix, checked to 4 decimal places.
        Assert.Equal(45.05, map.Map.Position.Lat, 4);
        Assert.Equal(-121.95, map.Map.Position.Lng, 4);
    }

    [Fact]
    public void AGPSBoxUntickedInTheSubscriberListHidesTheMarkerOnTheQuickMap()
    {
        Gateway gateway = StandIn();
        // The GPS licence range covers only subscriber 1001, the one whose fix is sent.
        ConsoleForm form = Window(s => s.gpsSettings.LicenseSubscribers = new[] { new SubscriberRangeSettings(1001, 1001) }, To(gateway));
        var list = Field<TurboVUiGroupListView>(form, "subscribers");
        Until(() => list.GetSubscriberItem(Unit1) != null);
        gateway.Execute("gps 1001 45.05 -121.95 10");
        Func<CheckStatusIndicatorUI> box = () => list.GetSubscriberItem(Unit1).StatusIcons.ToArray().OfType<CheckStatusIndicatorUI>().SingleOrDefault();
        // The fix is handled to its end (its status is tracked last) before the click, so the list's rebuild for the
        // fix, on the gateway's thread, can't put a ticked box back after the click.
        Until(() => box() != null && box().Checked && console.GPSController.SubscriberGPSStatusManager.GetStatus(Unit1) != null);

        // Unticked before the Quick Map opens: its marker is made hidden; ticked again, it shows.
        var view = list.GetGroupByName(Gateway.Name).SubscriberListView;
        // The click goes 16 px from the right edge, in the middle of the subscriber's 24 px row,
        // where the GPS box is expected.
        int row = Array.FindIndex(view.GetAllSubscribers(), i => i.User.IsEqualTo(Unit1));
        var click = new MouseEventArgs(MouseButtons.Left, 1, view.ClientSize.Width - 16, row * 24 + 12, 0);
        Call(view, "OnMouseClick", click);
        Assert.False(box().Checked);
        Menu(form, "Quick Map");
        var map = Field<GPSMapControl>(Own(Application.OpenForms.OfType<GPSForm>().Single()), "map");
        // Zooming and centring on the fix puts its marker's local point inside the view, so the
        // hit tests below can find it.
        map.Map.Zoom = 12;
        map.Map.Position = new PointLatLng(45.05, -121.95);
        GPoint p = map.Map.FromLatLngToLocal(new PointLatLng(45.05, -121.95));
        // The marker exists but is hidden, and the hit test finds nothing at its point.
        Assert.False(Field<Dictionary<GPSUser, GPSUserGUIData>>(map, "gpsUserMap").Values.Single(d => d.GPSUser.User.IsEqualTo(Unit1)).UserMarker.IsVisible);
        Assert.Empty(map.HitTestUsers((int)p.X, (int)p.Y));
        Call(view, "OnMouseClick", click);
        // The marker becomes visible asynchronously after the box is ticked again, so the test
        // waits.
        Until(() => map.HitTestUsers((int)p.X, (int)p.Y).Any(m => m.GPSUser.User.IsEqualTo(Unit1)));
    }

    [Fact]
    public void GeneralSwitchesApplyAtStartAndAfterTheSettingsOK()
    {
        Gateway gateway = StandIn();
        // All three General switches are set before the window opens, so they must take effect at
        // start.
        ConsoleForm form = Window(s => { s.settings.HideMinMaxCloseButtons = true; s.settings.LockSelectedChannels = true; s.settings.ButtonDebounceTimeMs = 300; }, To(gateway));
        Table table = Field<Table>(form, "gateways");
        Until(() => table.TableModel.Rows.Count == 1);
        Assert.False(form.ControlBox);
        // DebounceTimeMs is static. The test base resets it to 0 for each test, so 300 can only
        // come from these settings.
        Assert.Equal(300, RadioTransmit.DebounceTimeMs);
        // With selected channels locked, clicking the select box leaves nothing selected.
        Click(table, 0, 0);
        Assert.Empty(console.GetSelectedClients());

        // Setting DialogResult to OK closes the settings dialog as accepted, which applies the
        // edited General values.
        Boxed(() => Menu(form, "Settings..."), handle: f =>
        {
            var editor = f.Controls.OfType<SettingsEditorControl>().Single();
            editor.SelectedTreeNode = editor.RootNodes.Single(n => n.Text == "General");
            var general = editor.SelectedTreeNode.GetSettingsControl();
            Field<KryptonCheckBox>(general, "hideMinMaxClose").Checked = false;
            Field<KryptonCheckBox>(general, "lockSelectedChannels").Checked = false;
            Field<KryptonNumericUpDown>(general, "keyDebounce").Value = 0;
            f.DialogResult = DialogResult.OK;
            return true;
        });
        // After OK all three changes apply at once: the control box is back, the debounce is 0,
        // and the box selects again.
        Assert.True(form.ControlBox);
        Assert.Equal(0, RadioTransmit.DebounceTimeMs);
        Click(table, 0, 0);
        Assert.Single(console.GetSelectedClients());
    }
}
