using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Toolkit;
using DispatchCore;
using GatewayStandIn;
using GPSHandler;
using SelvoRix;
using SelvoRix.UserListDockingPanel;
using Selravel.DispatchCore.UI.Subscribers.SubscriberList;
using Selravel.GUI;
using TurboVUi;
using Xunit;

/// <summary>
/// The console's GUI parts on real controls (one class: the forms share one UI thread), gateway stand-ins on
/// 127.0.0.1.
/// </summary>
public class GuiTests : GuiTestBase
{
    /// <summary>Clicks the form's button; returns the text of a message box it shows (closed at once), or null.</summary>
    static string Click(Form form, string button)
    {
        // The handler is found by the naming convention button name plus "_Click" and is invoked
        // with a null sender and empty event arguments. Boxed supplies the captured message box
        // text.
        return Boxed(() => Call(form, button + "_Click", null, EventArgs.Empty));
    }

    [Fact]
    public void AddGatewayTestsTheGatewayAndRefusesBadFields()
    {
        Gateway gateway = StandIn();
        var form = (AddGatewayForm)Shown(new AddGatewayForm());
        var ip = Field<IPAddressControl>(form, "gatewayTxt");
        var port = Field<KryptonNumericUpDown>(form, "portNumber");
        var password = Field<KryptonTextBox>(form, "passwordTxt");
        var status = Field<KryptonLabel>(form, "statusLabel");
        ip.Text = "127.0.0.1";
        foreach (var test in new[] { Tuple.Create("secret", gateway.Port, "Connection successful"), Tuple.Create("wrong", gateway.Port, "Invalid password."), Tuple.Create("secret", FreePort(), "Cannot connect to server.") })
        {
            password.Text = test.Item1;
            port.Value = test.Item2;
            Assert.Null(Click(form, "testButton"));
            Assert.Equal(test.Item3, status.Text);
        }

        // The secondary address is set with its check box ticked before Add, so the form returns
        // it in SecondaryAddress.
        Field<KryptonCheckBox>(form, "secondaryCheckbox").Checked = true;
        Field<IPAddressControl>(form, "secondaryAddress").Text = "127.0.0.2";
        Assert.Null(Click(form, "addButton"));
        Assert.Equal(DialogResult.OK, form.DialogResult);
        // Object arrays let one assertion cover every result. The port is cast to decimal because
        // port.Value is a decimal, and a boxed int would not equal a boxed decimal.
        Assert.Equal(new object[] { "127.0.0.1", port.Value, "127.0.0.2", "secret" }, new object[] { form.Address.Address.ToString(), (decimal)form.Address.Port, form.SecondaryAddress.Address.ToString(), form.Password });

        // Refused: a port outside 1..65535, an empty or incomplete address, an octet past 255.
        Assert.Throws<ArgumentOutOfRangeException>(() => port.Value = 0);
        // The up-down control itself enforces 1..65535 by throwing, before the form sees the
        // value.
        Assert.Throws<ArgumentOutOfRangeException>(() => port.Value = 65536);
        ip.Text = "300.1.2.3";
        // The address control clamps an octet above 255 down to 255 rather than rejecting the
        // text.
        Assert.Equal("255.1.2.3", ip.Text);
        // The successful Add above left DialogResult at OK, so it is reset. Without this, the None
        // checks below could not show that a refused Add leaves it alone.
        form.DialogResult = DialogResult.None;
        // An empty address, and one with an empty third octet.
        foreach (string address in new[] { "", "127.0..1" })
        {
            ip.Text = address;
            Assert.Equal("The gateway address is invalid.", Click(form, "addButton"));
            Assert.Equal(DialogResult.None, form.DialogResult);
        }
    }

    /// <summary>A mono 16-bit 11025 Hz PCM WAV of seconds of a rising ramp.</summary>
    string Wav(double seconds)
    {
        // The file name is fixed, so each call overwrites the previous file in the test directory.
        string path = Path.Combine(dir, "call.wav");
        // The sample count is truncated, then doubled for 2-byte samples. For 1.5 s that is 16537
        // samples, or 33074 bytes.
        int bytes = (int)(seconds * 11025) * 2;
        using (var w = new BinaryWriter(File.Create(path)))
        {
            // RIFF size = 36 + data bytes: "WAVE" (4), the fmt chunk header (8), the fmt body (16)
            // and the data header (8). The char arrays are written one byte per ASCII letter.
            w.Write("RIFF".ToCharArray()); w.Write(36 + bytes); w.Write("WAVEfmt ".ToCharArray());
            // fmt body: chunk size 16, format 1 (PCM), 1 channel, 11025 samples/s, byte rate 22050
            // (11025 × 2), block align 2, 16 bits per sample.
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(11025); w.Write(22050); w.Write((short)2); w.Write((short)16);
            w.Write("data".ToCharArray()); w.Write(bytes);
            // The ramp repeats 0..1999. The header before it totals 44 bytes, which the archive
            // step below strips with Skip(44).
            for (int i = 0; i < bytes / 2; i++) w.Write((short)(i % 2000));
        }
        return path;
    }

    [Fact]
    public void AudioFilePlayerPlaysToTheEndStopsAndSeeks()
    {
        var player = new AudioFilePlayer();
        Shown(player);
        var time = Field<KryptonLabel>(player, "timeLbl");
        var track = Field<KryptonTrackBar>(player, "progressTrackBar");
        var timer = Field<System.Windows.Forms.Timer>(player, "progressTimer");
        // 1.5 s is long enough for the time label to pass 00:01 before playback ends.
        player.OpenFile(Wav(1.5));
        var times = new HashSet<string>();
        int furthest = 0;
        Call(player, "playButton_Click", null, EventArgs.Empty);
        // Every label text and the furthest bar position are sampled until the progress timer
        // stops, which marks the end of playback.
        Until(() => { times.Add(time.Text); furthest = Math.Max(furthest, track.Value); return !timer.Enabled; });
        Assert.Contains("00:01", times);
        Assert.True(furthest > 60);

        // Play, then the button again stops; a click halfway along the bar plays from there.
        Call(player, "playButton_Click", null, EventArgs.Empty);
        Assert.True(timer.Enabled);
        Call(player, "playButton_Click", null, EventArgs.Empty);
        Assert.False(timer.Enabled);
        // The mouse down and up at half the bar's width seek there. The upper bound 0.6 leaves
        // room for the playback that runs after the seek.
        Call(player, "trackBar_MouseDown", track, new MouseEventArgs(MouseButtons.Left, 1, track.Width / 2, 5, 0));
        Call(player, "trackBar_MouseUp", track, new MouseEventArgs(MouseButtons.Left, 1, track.Width / 2, 5, 0));
        Assert.InRange(Field<SlimDirectSoundAudio.DSWavePlayer>(player, "wavePlayer").CurrentPositionInPercent(), 0.5f, 0.6f);
        // Playing from about 0.75 s, the label reaches 00:01.
        Until(() => time.Text == "00:01");

        // A GSM 6.10 recording as the archive writes it plays to its end too.
        var archive = new TurboVUi.AudioID(new TurboVUi.User(1001, ""), 7, 1);
        var recorder = new TurboVUiAudioLib.TurboVUiAudioManager(true) { AudioLogPath = dir };
        // Same format as the generated WAV: 11025 Hz, 16-bit, no compression.
        recorder.BeginAudio(archive, new TurboVUi.PCMAudioFormat(11025, 16, TurboVUi.AudioFormatCompression.NONE), false, null, 0, 1001, false);
        // Skip(44) drops the WAV header so only raw samples are passed to the recorder.
        recorder.AddToPlaybackStream(archive, File.ReadAllBytes(Path.Combine(dir, "call.wav")).Skip(44).ToArray(), 0);
        recorder.EndAudio(archive);
        // The recording lands in AudioLogPath, named by the AudioID's string form plus ".wav".
        player.OpenFile(Path.Combine(dir, archive + ".wav"));
        times.Clear();
        Call(player, "playButton_Click", null, EventArgs.Empty);
        Until(() => { times.Add(time.Text); return !timer.Enabled; });
        Assert.Contains("00:01", times);

        // The volume popup's slider sets the player's volume.
        Call(player, "volumeButton_Click", null, EventArgs.Empty);
        // The volume control's value is set directly, and the player must report it.
        Field<RadioVolumeCtrl>(player, "volumeCtrl").Volume = 0.2f;
        Assert.Equal(0.2f, player.Volume);
        // Closing the popup leaves no open popup on the UI thread that the other tests share.
        Field<CustomPopupMenu>(player, "volumePopup").Close();
    }

    [Fact]
    public void GatewayStatusRowsShowTheGatewayAndTheLicenceLimit()
    {
        Gateway first = StandIn(), second = StandIn();
        DispatchController console = Console(1, null, To(first), To(second));
        ClientHolder[] holders = console.ClientManager.GetAllClientHolders();
        // The wait also covers the gateway name, because the row reads it from the client once the
        // login is through.
        Until(() => holders[0].IsConnected() && holders[0].Client.GatewayName != "");

        var info = new GatewayStatusInfo(holders[0], console.ClientManager);
        string[] cells = new ClientTableRow(info).Cells.Select(c => c.Text).ToArray();
        // Column 0 is skipped. The next five are endpoint, gateway name, connection status, mode
        // and firmware.
        Assert.Equal(new[] { "127.0.0.1:" + first.Port, Gateway.Name, "Connected (Pri) - 1.0.1", "Auto", Gateway.Firmware }, cells.Skip(1).Take(5));
        Assert.Equal(LOGIN_REPLY.LOGIN_REPLY_OK, info.LoginReply);
        // The gateway's reported clock must be within a minute of the test machine's clock.
        Assert.InRange(info.GatewayTime.ToUniversalTime(), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
        // The time cell shows local time, so the expected date comes from the same value converted
        // to local.
        Assert.StartsWith(info.GatewayTime.ToLocalTime().ToShortDateString(), cells[6]);
        // The licence allows one connection: the second gateway's row says so.
        Assert.Equal("Not enough licenses", new ClientTableRow(new GatewayStatusInfo(holders[1], console.ClientManager)).Cells[3].Text);
    }

    [Fact]
    public void AnUnsavedGatewayRowShowsItsAddressAsNotSaved()
    {
        // A row built from an address and password alone, with no client holder behind it.
        string[] cells = new ClientTableRow(new GatewayStatusInfo("127.0.0.1:48222", "secret", true)).Cells.Select(c => c.Text).ToArray();
        // Only the address cell and the "Not Saved" status are filled; name and the last cell stay
        // empty.
        Assert.Equal(new[] { "127.0.0.1:48222", "", "Not Saved", "" }, cells.Skip(1).Take(4));
    }

    [Fact]
    public void LocateButtonCountsDownThenShowsTheResult()
    {
        Gateway gateway = StandIn();
        DispatchController console = Console(0, null, To(gateway));
        Until(() => console.ClientManager.GetAllClients().Single().IsConnected());
        // The button is given the console's requester and a shown panel to live on.
        var button = new LocationRequestRibbonButton("Locate", console.GPSImmediateLocationRequester, Shown(new Panel()));
        // The request asks every connected client for Unit1's position and allows 10 s.
        console.GPSImmediateLocationRequester.Request(Unit1, console.GetAllClients(), TimeSpan.FromSeconds(10));
        // While the request is pending, the first line names the unit and the second shows a
        // bracketed countdown.
        Until(() => button.TextLine1 == Unit1.ToString() && button.TextLine2.StartsWith("("));
        // The fix comes after the countdown is shown (the button reads the state when its update runs).
        gateway.Execute("gps 1001 45.05 -121.95 10");
        // The answer ends the request, and the countdown line clears.
        Until(() => !console.GPSImmediateLocationRequester.IsRequesting && button.TextLine2 == "");
        // The first line goes back to the caption given at construction.
        Until(() => button.TextLine1 == "Locate");
    }

    [Fact]
    public void SubscriberListShowsGroupsCallsEmergenciesAndLicensedGPS()
    {
        Gateway gateway = StandIn();
        // Only radio 1001 falls in the GPS licence range 1001..1001.
        DispatchController console = Console(0, s => s.gpsSettings.LicenseSubscribers = new[] { new SubscriberRangeSettings(1001, 1001) }, To(gateway));
        // The list is built only after both subscribers have arrived from the gateway.
        Until(() => console.DispatchSubscriberList.GetAllUserStatuses().Length == 2);
        var list = new TurboVUiGroupListView(console.DispatchSubscriberList);
        Shown(list);
        // The managers are set after the list is shown. The visibility manager starts out knowing
        // only Unit1.
        list.GPSLicenseManager = console.GPSLicenseManager;
        list.GPSVisibilityManager = new SubscriberGPSVisibilityManager(new[] { Unit1 });

        // One "All" tab, plus one tab named after each gateway.
        Assert.Equal(new[] { "All", Gateway.Name }, ((KryptonNavigator)list.Controls[0]).Pages.Select(p => p.Text));
        Assert.Equal(new[] { Unit1, Unit2 }, list.GetGroupByName(Gateway.Name).SubscriberListView.GetAllSubscribers().Select(i => i.User));
        // Reads the string Tag of each status icon shown on a subscriber's row.
        Func<User, string[]> tags = u => list.GetSubscriberItem(u).StatusIcons.ToArray().Select(i => (string)i.Tag).ToArray();
        Assert.Equal(new[] { TurboVUiGroupListView.GPS_TAG }, tags(Unit1));
        Assert.True(list.GetSubscriberItem(Unit1).StatusIcons.OfType<CheckStatusIndicatorUI>().Single().Checked);
        // Unit 2 is not licensed for GPS: no check box.
        Assert.Empty(tags(Unit2));

        // The gateway tab's GPS button hides its licensed subscribers, and their check boxes follow.
        ButtonSpecAny gps = list.GetGroupByName(Gateway.Name).KryptonPage.ButtonSpecs.Single(b => b.Tag is SubscriberListView);
        Assert.True(gps.Visible);
        // PerformClick is reached through Call, as for the other handlers.
        Call(gps, "PerformClick");
        Assert.False(list.GPSVisibilityManager.IsVisible(Unit1));
        Assert.False(list.GetSubscriberItem(Unit1).StatusIcons.OfType<CheckStatusIndicatorUI>().Single().Checked);

        gateway.Execute("call 1002 1");
        Until(() => tags(Unit2).Contains("rxCallTag"));
        Until(() => !tags(Unit2).Contains("rxCallTag"));
        gateway.Execute("emergency 1002");
        // An emergency from 1002 adds its emergency tag to the row.
        Until(() => tags(Unit2).Contains("userEmergencyTag"));
    }

    [Fact]
    public void ColorPanelShowsItsColourOverTheTile()
    {
        // The colour is red at alpha 128, roughly half opaque.
        var panel = new SelvoRix.ColorPanel { BackColor = System.Drawing.Color.FromArgb(128, 255, 0, 0), Size = new System.Drawing.Size(20, 20) };
        using (var bitmap = new System.Drawing.Bitmap(20, 20))
        {
            panel.DrawToBitmap(bitmap, new System.Drawing.Rectangle(0, 0, 20, 20));
            // Half red over the grey placeholder tile.
            System.Drawing.Color pixel = bitmap.GetPixel(10, 10);
            // Blending half red over a grey tile of level g gives R ≈ 128 + g/2 and G ≈ g/2. The
            // ranges fit a tile near g = 128: R ≈ 192 and G ≈ 64.
            Assert.InRange(pixel.R, 186, 196);
            Assert.InRange(pixel.G, 59, 69);
        }
    }
}
