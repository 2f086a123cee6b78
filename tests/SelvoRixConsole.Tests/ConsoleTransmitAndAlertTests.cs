/*
 * Drives the console's main window through its transmit button, its row alert icons and its action
 * wizard. Window builds the settings, licence, DispatchController and ConsoleForm in the same
 * order as a normal start. It stores the controller in console, so every test calls Window before
 * it touches console. Each step then waits with Until for the log line, client flag or icon tag
 * that the step should produce. The waits read the list's state through Tags.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Ribbon;
using ComponentFactory.Krypton.Toolkit;
using GatewayStandIn;
using SelvoRix;
using SelvoRix.Config_Wizard;
using SelvoRix.UserListDockingPanel;
using TurboVUi;
using Xunit;

/// <summary>The main window's transmit icon, alert clearing and wizard actions, on gateway stand-ins on 127.0.0.1.</summary>
[Collection("Console")]
public class ConsoleTransmitAndAlertTests : GuiTestBase
{
    /// <summary>
    /// Set only by Window. Tests read it after the window is up, to select users and to check the
    /// gateway clients.
    /// </summary>
    DispatchController console;

    /// <summary>The main window as Program.Main joins it, on the saved settings and a licence with telemetry.</summary>
    ConsoleForm Window(Action<DispatchFileSettings> configure, params GatewayConnectionSettings[] gateways)
    {
        // The settings come from the test folder, but the gateway list is replaced by the
        // arguments, so gateways saved earlier never take part. configure runs after that
        // replacement, so it may still change the gateways.
        DispatchFileSettings settings = SelvoRix.Program.LoadSettings(dir);
        settings.gateways = gateways.ToList();
        if (configure != null) configure(settings);
        var license = new DispatchLicenseSettings(false, 0, true, 10, true, true, null);
        // The controller has to exist before the form, because the ConsoleForm constructor takes
        // it along with the same settings and licence objects.
        console = Own(new DispatchController(settings, license, dir));
        return (ConsoleForm)Shown(new ConsoleForm(settings, license, console));
    }

    /// <summary>
    /// Lists the Tag strings of the status icons on the user's row. GetSubscriberItem returns null
    /// until the row exists, and this line would then throw, so callers first wait for the row.
    /// </summary>
    static string[] Tags(TurboVUiGroupListView list, User user)
    {
        return list.GetSubscriberItem(user).StatusIcons.ToArray().Select(i => (string)i.Tag).ToArray();
    }

    [Fact]
    public void TheRowOfTheUserPTTCallsShowsTheTransmitIconWhileTheTransmitLasts()
    {
        // Only one gateway is configured, so the transmit can only go out on that gateway.
        ConsoleForm form = Window(null, To(StandIn()));
        var list = Field<TurboVUiGroupListView>(form, "subscribers");
        // The row must exist before the user is selected and before Tags reads it.
        Until(() => list.GetSubscriberItem(Unit2) != null);
        console.SelectedUser = Unit2;
        var ptt = Field<KryptonButton>(form, "btnPTT");
        // OnMouseDown is called on its own, with no OnMouseUp yet, so the button stays pressed and
        // the transmit lasts until the OnMouseUp call below.
        Call(ptt, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
        // The grant in the log and the icon on Unit 2's row are awaited together, because the icon
        // may appear after the log line.
        Until(() => Log.Contains("Dispatch asks to transmit to 1002 Unit 2: granted") && Tags(list, Unit2).Contains("txCallTag"));
        // Unit 1's row must not show the icon, because the transmit icon marks only the called
        // user.
        Assert.DoesNotContain("txCallTag", Tags(list, Unit1));
        Call(ptt, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
        // Releasing the button ends the transmit, and the icon has to go with it.
        Until(() => Log.Contains("Dispatch ended its transmit") && !Tags(list, Unit2).Contains("txCallTag"));
    }

    [Fact]
    public void AClickOnAnAlertIconClearsThatAlertOnEveryGateway()
    {
        // Two gateways both carry user 1001, so one click on the row has to clear the alert on
        // each gateway's client.
        Gateway north = StandIn(name: "North"), south = StandIn(name: "South");
        ConsoleForm form = Window(null, To(north), To(south));
        var list = Field<TurboVUiGroupListView>(form, "subscribers");
        // The commands are sent only after both clients are connected, so that both gateways
        // report the alerts.
        Until(() => list.GetSubscriberItem(Unit1) != null && console.GetAllClients().All(c => c.client.IsConnected()));
        foreach (Gateway gateway in new[] { north, south })
        {
            gateway.Execute("emergency 1001");
            gateway.Execute("callalert 1001");
        }
        // Every client must hold both flags, and the row must show the call alert, before any
        // click is made.
        Until(() => console.GetAllClients().All(c => c.HasEmergency() && c.HasCallAlert()) && Tags(list, Unit1).Contains("userCallAlertTag"));

        // The row's alert icons stand right-aligned, 20 px apart: the call alert last, the emergency before it.
        var view = list.GetGroupByName("All").SubscriberListView;
        // Takes the row's position in the group's list. With Unit 1 at index 2, for example, y = 2
        // × 24 + 12 = 60.
        int y = Array.IndexOf(view.GetAllSubscribers(), list.GetSubscriberItem(Unit1)) * 24 + 12;
        // Width − 36 lies 20 px left of Width − 16, so by the layout described above this click
        // lands on the emergency icon.
        Call(view, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, view.ClientSize.Width - 36, y, 0));
        Until(() => !Tags(list, Unit1).Contains("userEmergencyTag"));
        // Only the clicked alert is cleared. The emergency is gone on every client, while the call
        // alert is still set on each one.
        Assert.True(console.GetAllClients().All(c => !c.HasEmergency() && c.HasCallAlert()));
        // The map's marker reads the same status.
        Assert.False(console.DispatchSubscriberList.GetUserStatus(Unit1).HasEmergency);

        // Width − 16 is the last icon on the right, which is the call alert.
        Call(view, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, view.ClientSize.Width - 16, y, 0));
        Until(() => !Tags(list, Unit1).Contains("userCallAlertTag"));
        Assert.True(console.GetAllClients().All(c => !c.HasCallAlert()));
    }

    [Fact]
    public void ATelemetryActionShowsItsMessageAndIsNeitherSavedNorEndsAStart()
    {
        var pump = new TelemetryDeviceSettings("127.0.0.1", 502) { deviceType = TelemetryDeviceType.ADVANTECH, adamType = "Adam6050", friendlyName = "Pump" };
        ConsoleForm form = Window(s => s.telemetrySettings.AddTelemetryDeviceSettings(pump));
        ActionControlSettings made = null;
        // Boxed returns the text of the message box that RunWizard raises. The handler steps
        // through the wizard's pages, choosing telemetry, the one configured device and the first
        // control type, then finishes.
        Assert.Equal("Action not supported: Telemetry", Boxed(() => Call(form, "RunWizard"), handle: f =>
        {
            var wizard = (WizardForm)f;
            Field<KryptonCheckButton>(wizard.CurrentPage, "btnTelemetry").Checked = true;
            Field<Button>(wizard, "btnNext").PerformClick();
            Field<KryptonComboBox>(wizard.CurrentPage, "cmbTelemetryDevices").SelectedIndex = 0;
            Field<Button>(wizard, "btnNext").PerformClick();
            Field<ComboBox>(wizard.CurrentPage, "controlType").SelectedIndex = 0;
            Field<Button>(wizard, "btnFinish").PerformClick();
            // The settings the wizard produced are kept so that the second half of the test can
            // save them by hand.
            made = wizard.Settings;
            return true;
        }));
        // Refusing the action leaves the toolbar with no button.
        Assert.Empty(Field<KryptonRibbonGroup>(form, "toolbar").Items);
        DispatchFileSettings saved = SelvoRix.Program.LoadSettings(dir);
        Assert.DoesNotContain(saved.Actions.ActionList, a => a.Function == WizardControlFunction.Telemetry);
        Assert.Empty(saved.ToolbarButtons);

        // Saved all the same (as before this check), such a button shows the message at start instead of ending it.
        made.UID = 10;
        saved.Actions.ActionList = saved.Actions.ActionList.Concat(new[] { made }).ToArray();
        saved.ToolbarButtons = new[] { new ToolbarButtonConfig { Name = "Pump", ActionId = 10 } };
        saved.SaveSettings();
        // Opening a window on these saved settings raises the same message, and Window still
        // returns, so the start goes on.
        Assert.Equal("Action not supported: Telemetry", Boxed(() => Window(null)));
    }
}
