/*
 * Exercises whole dispatch consoles against local gateway servers: configured actions pressed and
 * released through ActionActivator, fence alert mail, system warnings and the text archive, plus
 * helpers used on their own for audio export, traceroute logging, image drawing and button
 * styling. A console test adds an action through WithAction, starts the console with Console,
 * waits for it with Connected, then drives the action and polls the gateway's log text for what
 * reached the radio. Waiting is done by polling with Until, and fixed sleeps appear only where a
 * test must show something did not happen or hold an action for a while.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using ComponentFactory.Krypton.Toolkit;
using DBManagerLib;
using DispatchCore;
using FileLogLib;
using GatewayStandIn;
using GPSHandler;
using NAudio.Wave;
using SelvoRix;
using TMSBackend;
using TurboVUi;
using Xunit;

/// <summary>
/// The console's actions, alert mail, system warnings, text history, audio export, traceroute and
/// image helpers, with gateway and SMTP stand-ins on 127.0.0.1.
/// </summary>
[Collection("Console")]
public class ActionsAlertsWarningsTests : ConsoleTestBase
{
    /// <summary>
    /// Waits until the first gateway client is connected and both radios the gateway reports are
    /// listed, so an action pressed next has a radio to reach.
    /// </summary>
    static DispatchController Connected(DispatchController console)
    {
        Until(() => console.ClientManager.GetAllClients()[0].IsConnected() && console.DispatchSubscriberList.GetAllUserStatuses().Length == 2);
        return console;
    }

    /// <summary>An action of the settings with the given id; set fills in its function's settings.</summary>
    static System.Action<DispatchFileSettings> WithAction(uint uid, WizardControlFunction function, System.Action<ActionControlSettings> set)
    {
        // The delegate runs when Console configures the settings: it builds the action, lets set
        // fill it in, and appends it, keeping the default actions that other tests press by id.
        return s =>
        {
            var action = new ActionControlSettings { UID = uid, Function = function };
            set(action);
            s.Actions.ActionList = s.Actions.ActionList.Concat(new[] { action }).ToArray();
        };
    }

    [Fact]
    public void AudioCallActionCallsWithTheTonesBeforeTheVoice()
    {
        Gateway gateway = StandIn();
        DispatchController console = Connected(Console(0, WithAction(9, WizardControlFunction.AudioCall, a =>
        {
            a.AudioSettings.Gateways.SelectedGatewayMode = WizardSelectGatewayMode.All;
            a.AudioSettings.User.SelectedUserMode = WizardSelectUserMode.StaticUser;
            a.AudioSettings.User.StaticUser = UserToSettingsConverter.GetUserSettingsFromUser(Unit1);
            a.AudioSettings.ToneBeforeVoice.Function = AudioBeforeVoiceEnum.FromToneParams;
        }), To(gateway)));

        // GetAction finds the action by the UID given to WithAction.
        ActionActivator action = console.GetAction(9);
        action.MouseDown();
        // Holding for half a second gives the call voice time after the tones before release.
        Thread.Sleep(500);
        action.MouseUp();
        // Two 0.2 s tones three times: 1.2 s of 11025 Hz 16-bit audio ahead of the microphone's.
        Until(() => Log.Contains("ended its transmit"));
        // The gateway logs the byte count right after "ended its transmit: "; the text up to the
        // next space is parsed.
        int bytes = int.Parse(Log.Split(new[] { "ended its transmit: " }, StringSplitOptions.None)[1].Split(' ')[0]);
        // The lower bound is 1.2 s × 11025 samples/s × 2 bytes = 26460, the tones alone; a smaller
        // count would mean the tones were not sent.
        Assert.InRange(bytes, 26460, 1000000);
    }

    [Fact]
    public void TextActionSendsATextThatTheNextStartLoadsFromTheArchive()
    {
        Gateway gateway = StandIn();
        DispatchController console = Connected(Console(0, WithAction(9, WizardControlFunction.TextMessage, a =>
        {
            a.TextSettings.TextOptions.TextFunction = WizardTextFunctionEnum.StaticText;
            a.TextSettings.TextOptions.StaticText = "report in";
            a.TextSettings.Gateways.SelectedGatewayMode = WizardSelectGatewayMode.AssignedToUser;
            a.TextSettings.User.SelectedUserMode = WizardSelectUserMode.CurrentlySelected;
        }), To(gateway)));

        // The action's user mode reads the console's selected user when pressed, so it is set
        // before MouseDown.
        console.SelectedUser = Unit2;
        console.GetAction(9).MouseDown();
        // The gateway's log line names the recipient and text, showing the message went to the
        // selected radio.
        Until(() => Log.Contains("to " + Unit2 + ": report in"));
        Assert.Equal(TextMessageStatus.Sent, console.TMSHistory.GetMessages().Single().Status);

        // The gateway's history event of the text is archived; the next start loads it.
        var texts = new SQLiteDatabaseQuery(DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddHours(1), false, false, new string[0], new[] { typeof(TextHistoryEventV2) });
        // FlushQueue writes pending events first; the loop repeats until the archive query finds
        // the text event.
        Until(() => { console.DBManager.FlushQueue(); return Archive.FirstPage(console.DBManager.QueryDatabase(texts)).Any(); });
        // A second console on the same folders with no gateways, so its text history can only come
        // from the archive.
        DispatchController next = Console(0, null);
        Until(() => next.TMSHistory.GetMessages().Any(m => m.Message.Text == "report in" && m.Message.To.id == Unit2.id));
    }

    [Fact]
    public void EmergencyAndProgrammableButtonActionsReachTheRadio()
    {
        Gateway gateway = StandIn();
        DispatchController console = Connected(Console(0, WithAction(9, WizardControlFunction.PButton, a =>
        {
            a.PButtonSettings.Gateway.SelectedGatewayMode = WizardSelectGatewayMode.All;
            a.PButtonSettings.PButton = PButton.P2;
            a.PButtonSettings.Function = PButtonFunction.LongPress;
        }), To(gateway)));

        // Action 4 of the default settings: an emergency on all gateways.
        console.GetAction(4).MouseDown();
        // The emergency needs no release; the test only waits for the gateway's log line.
        Until(() => Log.Contains("has the radio send an emergency"));

        ActionActivator button = console.GetAction(9);
        button.MouseDown();
        // Long press holds the button for as long as the action is held: state 1 on press and no
        // state 0 until release.
        Until(() => Log.Contains("button RADIO_PROG_2 to state 1"));
        Assert.DoesNotContain("button RADIO_PROG_2 to state 0", Log);
        button.MouseUp();
        Until(() => Log.Contains("button RADIO_PROG_2 to state 0"));
    }

    [Fact]
    public void ActionsRefuseAnUnsetUserAndFlipWhenTheGatewayGoes()
    {
        Gateway gateway = StandIn();
        DispatchController console = Console(0, s =>
        {
            // CreatePTTAction builds a call to Unit1; the UID is set afterwards so GetAction(9)
            // can find it.
            ActionControlSettings call = ActionControlSettings.CreatePTTAction(UserToSettingsConverter.GetUserSettingsFromUser(Unit1));
            call.UID = 9;
            s.Actions.ActionList = s.Actions.ActionList.Concat(new[] { call }).ToArray();
        }, To(gateway));
        ActionActivator call9 = console.GetAction(9);
        var enabled = new List<bool>();
        // The handler is attached before Connected waits, so the first state it records is the one
        // after connecting.
        call9.OnStateChanged += change => { lock (enabled) enabled.Add(call9.IsFeatureEnabled()); };
        Connected(console);

        // Action 1 calls the default contact on the selected gateways and needs no selected
        // user; calling the selected user needs one.
        console.SetSelectedClients(console.GetAllClients());
        Assert.True(console.GetAction(1).IsFeatureEnabled());
        var selectedUser = new ActionControlSettings { Function = WizardControlFunction.AudioCall };
        selectedUser.AudioSettings.Gateways.SelectedGatewayMode = WizardSelectGatewayMode.CurrentlySelected;
        selectedUser.AudioSettings.User.SelectedUserMode = WizardSelectUserMode.CurrentlySelected;
        // An action that asks for the selected user throws on press while no user is selected.
        Assert.Throws<ActionException>(() => ActionActivator.FromSettings(selectedUser, console).MouseDown());

        // Exactly one state so far: enabled once the gateway connected.
        Until(() => { lock (enabled) return enabled.SequenceEqual(new[] { true }); });
        // Stopping the gateway drops the connection, which turns the action off and records false.
        gateway.Dispose();
        Until(() => { lock (enabled) return enabled.SequenceEqual(new[] { true, false }); });
    }

    [Fact]
    public void AFenceAlertMailsTheContactGroupOnceInThirtyMinutes()
    {
        string mails = Path.Combine(dir, "mail");
        // Each mail the SMTP server receives becomes a message-N.eml file in this folder.
        int port = SmtpStandIn(mails);

        Gateway gateway = StandIn();
        DispatchController console = Connected(Console(0, s =>
        {
            s.ContactSettings.smtpClientSettings = new SMTPClientSettings { mailServer = "127.0.0.1", port = port, senderEmailAddress = "console@example.com" };
            var group = new ContactGroup(5, "Yard crew");
            group.contacts.Add(new SettingsContact { emailAddress = "chief@example.com" });
            // A mobile contact is mailed at the number on its carrier's SMS domain, as the
            // assertion below shows.
            group.contacts.Add(new SettingsContact { contactType = ContactType.Mobile, phoneNumber = "5551234", carrier = MobileCarrier.ThreeRiverWireless });
            s.ContactSettings.contactGroups.Add(group);
            // A 0.1-degree square from 45,-122 to 45.1,-121.9; both fixes below fall inside it.
            var fence = new GeoFenceData("Yard", Color.Red, new[] { new PointDoubleData(45, -122), new PointDoubleData(45, -121.9), new PointDoubleData(45.1, -121.9), new PointDoubleData(45.1, -122) });
            // Condition 0 is marked as an alert, and contact group 5 ties it to the group above.
            var condition = new FenceConditionFileSettings(0, new User[0], "", FenceType.HIT_TEST, HitTestType.INSIDE) { IsAlertCondition = true };
            condition.contactGroupUIDs.Add(5);
            fence.AddFenceCondition(condition);
            s.gpsSettings.AddGeofence(fence);
        }, To(gateway)));

        // Radio 1001 reports a fix inside the fence, meeting the condition and mailing the group.
        gateway.Execute("gps 1001 45.05 -121.95 10");
        string first = Path.Combine(mails, "message-1.eml");
        Until(() => File.Exists(first));
        // A second fix still inside, well within thirty minutes, must not mail again.
        gateway.Execute("gps 1001 45.06 -121.96 10");
        // A fixed wait is needed because the check is that no second mail appears, which polling
        // cannot prove.
        Thread.Sleep(3000);
        Assert.Single(Directory.GetFiles(mails, "*.eml"));
        string mail = File.ReadAllText(first);
        Assert.Contains("chief@example.com", mail);
        Assert.Contains("5551234@sms.3rivers.net", mail);
        Assert.Contains("On Geo-Fence: Yard", mail);
    }

    [Fact]
    public void SystemWarningsTellOfClocksTheLicenceAndTheArchive()
    {
        Gateway first = StandIn(), second = StandIn();
        // A licence for one connection with two gateways configured is what raises the
        // too-many-gateways warning.
        DispatchController console = Connected(Console(1, null, To(first), To(second)));
        Func<SystemWarningType, bool> warned = type =>
        {
            // UpdateAll refreshes the list before each check, so each call sees the current state.
            console.SystemWarningUpdater.UpdateAll();
            return console.SystemWarningList.GetWarnings().Any(w => w.Warning == type);
        };
        Assert.True(warned(SystemWarningType.TooManyGatewaysConfigured));
        Assert.False(warned(SystemWarningType.PCTimeNotInSync));

        // Offsetting the gateway's clock raises the out-of-sync warning; clock 0 clears it again.
        first.Execute("clock 3600");
        Until(() => warned(SystemWarningType.PCTimeNotInSync));
        first.Execute("clock 0");
        Until(() => !warned(SystemWarningType.PCTimeNotInSync));

        Assert.False(warned(SystemWarningType.DBLocationNotAccessible));
        // Deleting the archive folder makes the history location unreachable.
        Directory.Delete(console.DBHistoryPath, true);
        Until(() => warned(SystemWarningType.DBLocationNotAccessible));
    }

    /// <summary>
    /// Writes a silent 16-bit mono WAV of rate × seconds samples at two bytes each; 11025 Hz for 1
    /// s is 22050 bytes.
    /// </summary>
    static string Wav(string path, int rate, double seconds)
    {
        using (var writer = new WaveFileWriter(path, new WaveFormat(rate, 16, 1)))
        {
            writer.Write(new byte[(int)(rate * seconds) * 2], 0, (int)(rate * seconds) * 2);
        }
        return path;
    }

    [Fact]
    public void AudioExportLaysTwoClipsOnOneTimelineWithoutTheGap()
    {
        var export = new AudioCombineExport();
        DateTime start = new DateTime(2026, 3, 10, 8, 0, 0);
        // The later clip is added first; the expected 2.4 s shows the ten-minute gap between the
        // clips is not kept.
        export.AddFile(Wav(Path.Combine(dir, "b.wav"), 11025, 1), start.AddMinutes(10));
        export.AddFile(Wav(Path.Combine(dir, "a.wav"), 11025, 1), start);
        // Adding a clip at 8000 Hz, unlike the 11025 Hz clips already added, throws.
        Assert.ThrowsAny<Exception>(() => export.AddFile(Wav(Path.Combine(dir, "c.wav"), 8000, 1), start));

        // 0.2 s padding, 1 s, 0.2 s padding, 1 s: 2.4 s of 11025 Hz 16-bit mono.
        export.Export(Path.Combine(dir, "out.wav"));
        using (var reader = new WaveFileReader(Path.Combine(dir, "out.wav")))
        {
            Assert.Equal(11025, reader.WaveFormat.SampleRate);
            Assert.Equal(2.4, reader.TotalTime.TotalSeconds, 3);
        }
    }

    [Fact]
    public void AudioExportKeepsAClipThatOverlapsTheOneBeforeItAtItsOffset()
    {
        var export = new AudioCombineExport();
        DateTime start = new DateTime(2026, 3, 10, 8, 0, 0);
        export.AddFile(Wav(Path.Combine(dir, "a.wav"), 11025, 1), start);
        export.AddFile(Wav(Path.Combine(dir, "b.wav"), 11025, 1), start.AddMinutes(10));
        // c starts 0.5 s after b while b still plays, so it overlaps b rather than following it.
        export.AddFile(Wav(Path.Combine(dir, "c.wav"), 11025, 1), start.AddMinutes(10).AddSeconds(0.5));

        // b follows a at 1.4 s, and c starts half a second into b, at 1.9 s: 2.9 s in all.
        export.Export(Path.Combine(dir, "out.wav"));
        using (var reader = new WaveFileReader(Path.Combine(dir, "out.wav")))
        {
            // 2.9 s is c's start at 1.9 s plus its 1 s, so the overlapping clip is neither padded
            // nor pushed past b's end.
            Assert.Equal(2.9, reader.TotalTime.TotalSeconds, 3);
        }
    }

    [Fact]
    public void TraceRouteLogsTheLastHop()
    {
        // The log file is named by today's date.
        string file = Path.Combine(FileLog.Path, "Log " + DateTime.Now.ToString("yyyy-MM-dd") + ".txt");
        Func<int> hops = () =>
        {
            FileLog.FlushAllFiles();
            // Splitting on the success line gives one more piece than there are matches, so an
            // existing file with no matches counts 1 and a missing file counts 0.
            return File.Exists(file) ? File.ReadAllText(file).Split(new[] { "TracerRoute: Success pinging destination 127.0.0.1" }, StringSplitOptions.None).Length : 0;
        };
        int before = hops();
        // LogTraceRoute is internal and nothing in the tree starts it yet.
        object trace = Activator.CreateInstance(typeof(DispatchController).Assembly.GetType("SelvoRix.LogTraceRoute"), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { "127.0.0.1:48222" }, null);
        trace.GetType().GetMethod("BeginAsync").Invoke(trace, null);
        // Math.Max(before, 1) demands a new success line even if the file did not exist before:
        // before 0 needs 2 pieces, one match; before 2 needs 3.
        Until(() => hops() > Math.Max(before, 1));
    }

    [Fact]
    public void ImagesAreRecolouredAndFittedIntoTheirBounds()
    {
        var red = new Bitmap(50, 50);
        using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
        // Swapping the first and third rows of the 5×5 matrix routes red input into the blue
        // output, so red (1,0,0) becomes blue (0,0,1).
        float[][] swapRedBlue = { new float[] { 0, 0, 1, 0, 0 }, new float[] { 0, 1, 0, 0, 0 }, new float[] { 1, 0, 0, 0, 0 }, new float[] { 0, 0, 0, 1, 0 }, new float[] { 0, 0, 0, 0, 1 } };
        Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)new ColorMatrixDrawer(swapRedBlue).Apply(red)).GetPixel(25, 25).ToArgb());

        // A 50×50 image fitted into 200×100 scales to 100×100 and is centred: (200 − 100) / 2 = 50
        // on x.
        Assert.Equal(new Rectangle(50, 0, 100, 100), ZoomImage.CalculateBackgroundImageRectangle(new Rectangle(0, 0, 200, 100), red));
        var canvas = new Bitmap(200, 100);
        using (Graphics g = Graphics.FromImage(canvas)) ZoomImage.Draw(g, red, Color.White, new Rectangle(0, 0, 200, 100), new Rectangle(0, 0, 200, 100));
        // Outside the fitted image the background colour shows; the centre holds the image's red.
        Assert.Equal(Color.White.ToArgb(), canvas.GetPixel(10, 50).ToArgb());
        Assert.Equal(Color.Red.ToArgb(), canvas.GetPixel(100, 50).ToArgb());
    }

    [Fact]
    public void ButtonsTakeTheRibbonLook()
    {
        var button = new KryptonButton();
        KryptonUtil.StyleAsRibbonButton(button);
        // The styled states take their colours from RibbonButtonDefaults, yet the common back is
        // not the defaults' own object.
        Assert.Equal(RibbonButtonDefaults.trackBack.Color2, button.StateTracking.Back.Color2);
        Assert.Equal(RibbonButtonDefaults.pressedBorder.Color1, button.StatePressed.Border.Color1);
        Assert.NotSame(RibbonButtonDefaults.normalBack, button.StateCommon.Back);
    }
}
