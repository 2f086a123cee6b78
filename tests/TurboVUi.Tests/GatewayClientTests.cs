/*
 * Runs the gateway client against a Gateway object on loopback. A new Gateway is made for each
 * test on a port it picks itself, disposed after the test, and driven by text commands through
 * Execute. Every client made by Connected reports its incoming messages into one shared list, got.
 * The list is locked because events arrive on other threads. Tests poll it with WaitFor and filter
 * it by type with All. The cases are login and disconnect, presence, transmit arbitration between
 * two clients, received calls, texts, fixes and alerts, and immediate location.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GatewayStandIn;
using MototrboProtocols;
using mototrbo_lib.XCMP;
using TurboVUi;
using Xunit;

/// <summary>
/// The gateway client against the gateway stand-in on 127.0.0.1 (a new one on a free port for
/// each test), driven by the stand-in's typed commands.
/// </summary>
public class GatewayClientTests : IDisposable
{
    /// <summary>
    /// These two subscribers, ids 1201 and 1202, are the gateway's whole subscriber list, as passed
    /// in the constructor.
    /// </summary>
    static readonly User Unit12 = User.CreateRadioId(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MOTOROLA, 1201, "Unit 12");
    static readonly User Unit13 = User.CreateRadioId(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MOTOROLA, 1202, "Unit 13");
    /// <summary>
    /// Collects the gateway's log; the transmit test searches it for the byte count the gateway
    /// reports.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    readonly Gateway gateway;
    readonly List<object> got = new List<object>();

    public GatewayClientTests()
    {
        // Port 0 lets the gateway take a free port, which is read back through gateway.Port;
        // "secret" is the password that good logins use. The log writer is wrapped with
        // TextWriter.Synchronized so writes from several threads are serialized.
        gateway = new Gateway(0, "secret", new[] { Unit12, Unit13 }, TextWriter.Synchronized(log));
    }

    public void Dispose()
    {
        gateway.Dispose();
    }

    TurboVUi_Gateway_Client Client(string password, int port)
    {
        // Every test client logs in with a dispatcher license as user "disp".
        return new TurboVUi_Gateway_Client(LICENSE_TYPE.LICENSE_TYPE_DISPATCHER, new TurboVUiEndPoint(IPAddress.Loopback, port), "disp", password);
    }

    /// <summary>
    /// A logged-in client whose received messages are collected in got.
    /// </summary>
    TurboVUi_Gateway_Client Connected()
    {
        // The handlers are attached before Connect, so messages sent right after login, such as
        // the subscriber list, are not missed. The emergency and call alert events give only a
        // user, so they are wrapped in the matching message types to be found by All<T>.
        var client = Client("secret", gateway.Port);
        client.OnUserStatusChange += (c, m) => Got(m);
        client.OnAudioStreamBegin += (c, m) => Got(m);
        client.OnAudioStreamData += (c, m) => Got(m);
        client.OnAudioStreamEnd += (c, m) => Got(m);
        client.OnReceiveText += (c, m) => Got(m);
        client.OnGPSData += (c, m) => Got(m);
        client.OnImmediateLocationResponse += (c, m) => Got(m);
        client.OnHistoryEvent += (c, m) => Got(m);
        client.OnEmergencyReceive += (c, u) => Got(new EmergencyReceiveMsg(u));
        client.OnCallAlert += (c, u) => Got(new CallAlertMsg(u));
        client.Connect();
        Assert.True(client.IsConnected());
        return client;
    }

    void Got(object msg)
    {
        // Handlers run on the clients' threads, so every access to got goes through its lock.
        lock (got) got.Add(msg);
    }

    T[] All<T>()
    {
        // The array is copied under the lock, so callers can go through it while more events
        // arrive.
        lock (got) return got.OfType<T>().ToArray();
    }

    static void WaitFor(Func<bool> condition)
    {
        // SpinUntil polls until the condition holds or 20 s pass; a timeout fails the test.
        Assert.True(SpinWait.SpinUntil(condition, 20000));
    }

    [Fact]
    public void LogsInReadsTheGatewayAndDisconnects()
    {
        var client = Client("secret", gateway.Port);
        LoginReply reply = null;
        bool? trialExpired = null;
        // reply is read right after Connect, so OnConnect must have fired before Connect returns.
        client.OnConnect += (c, r) => reply = r;
        client.OnDisconnect += (c, t) => trialExpired = t;
        client.Connect();
        Assert.Equal(LOGIN_REPLY.LOGIN_REPLY_OK, reply.response);
        Assert.True(client.IsConnected());
        Assert.Equal("1.0.1", client.GatewayMajVers + "." + client.GatewayMinVers + "." + client.GatewayBuildVers);
        // The gateway name and radio state arrive after login, so they are awaited rather than
        // read at once.
        WaitFor(() => client.GatewayName == Gateway.Name && client.IsRadioConnected);
        Assert.Equal(Gateway.Firmware, client.RadioFirmwareVersion.ToString());
        Assert.InRange((client.GatewayTime - DateTime.UtcNow).TotalSeconds, -5, 5);
        // "clock 3600" moves the gateway's clock an hour ahead, and the client's GatewayTime
        // follows to within 10 s.
        gateway.Execute("clock 3600");
        WaitFor(() => (client.GatewayTime - DateTime.UtcNow).TotalSeconds > 3590);

        // IsConnected and LoginReply change as soon as Disconnect returns, but the OnDisconnect
        // event, with false, is only awaited.
        client.Disconnect();
        Assert.False(client.IsConnected());
        Assert.Equal(LOGIN_REPLY.LOGIN_REPLY_NOT_CONNECTED, client.LoginReply.response);
        WaitFor(() => trialExpired == false);

        // Refused: a wrong password, and a port nobody listens on.
        var wrong = Client("wrong", gateway.Port);
        wrong.Connect();
        Assert.Equal(LOGIN_REPLY.LOGIN_REPLY_INCORRECT_PASSWORD, wrong.LoginReply.response);
        Assert.False(wrong.IsConnected());
        // Binding to port 0 and then stopping leaves a port number that has no listener, so the
        // login gets no response.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var nobody = Client("secret", closedPort);
        nobody.Connect();
        Assert.Equal(LOGIN_REPLY.LOGIN_REPLY_NO_RESPONSE, nobody.LoginReply.response);
        Assert.False(nobody.IsConnected());

        // The gateway going away ends the session too.
        trialExpired = null;
        // The same client reconnects after its Disconnect; disposing the gateway drops the
        // connection and raises OnDisconnect with false.
        client.Connect();
        gateway.Dispose();
        WaitFor(() => trialExpired == false);
        Assert.False(client.IsConnected());
    }

    [Fact]
    public void ReceivesTheSubscriberListAndItsChanges()
    {
        Connected();
        // The first presence message carries the full list. It is sorted by id before comparing,
        // because its order is not fixed.
        WaitFor(() => All<UserStatusChangeMsgV2>().Length == 1);
        var list = All<UserStatusChangeMsgV2>()[0].status;
        Assert.Equal(new ulong[] { 1201, 1202 }, list.Select(s => s.user.id).OrderBy(id => id));
        Assert.All(list, s => Assert.Equal(USER_AVAILABILITY_STATUS.AVAILABLE, s.status));

        gateway.Execute("unavailable 1202");
        // A later change arrives as a second message that holds only the changed subscriber.
        WaitFor(() => All<UserStatusChangeMsgV2>().Length == 2);
        var change = All<UserStatusChangeMsgV2>()[1].status.Single();
        Assert.Equal("Unit 13", change.user.name);
        Assert.Equal(USER_AVAILABILITY_STATUS.UNAVAILABLE, change.status);
    }

    [Fact]
    public void TransmitsWhileTheChannelIsFreeAndGetsItsHistoryEvent()
    {
        // Both clients feed the same got, so an event that the gateway sends to both appears there
        // twice.
        var first = Connected();
        var second = Connected();
        var firstStatus = new List<TRANSMIT_STATUS_CHANGE>();
        TRANSMIT_STATUS_CHANGE? secondStatus = null;

        // first asks for a private transmit to Unit 12 under id 7, and statuses come back through
        // the callback later; second's default request, made while first holds the channel, is
        // DENIED.
        Assert.True(first.TransmitRequest(AUDIO_DIRECTION.TRANSMIT_RADIO_TO, Unit12, 7, s => firstStatus.Add(s)));
        WaitFor(() => firstStatus.Contains(TRANSMIT_STATUS_CHANGE.START));
        Assert.True(second.TransmitRequest(AUDIO_DIRECTION.TRANSMIT_RADIO_DEFAULT, User.CreateUnknownId(), 9, s => secondStatus = s));
        WaitFor(() => secondStatus == TRANSMIT_STATUS_CHANGE.DENIED);

        // 3 × 4410 = 13230 bytes, the total the gateway logs when the transmit ends.
        for (int i = 0; i < 3; i++) first.TransmitData(new byte[4410]);
        first.EndTransmit();
        // Two audio history events: one for each connected client.
        WaitFor(() => All<GWAudioHistoryEventV2>().Length == 2);
        var history = All<GWAudioHistoryEventV2>()[0];
        // GetAudioID turns the id 7 given to TransmitRequest into the audio id of the history
        // event.
        Assert.True(history.audio_id == first.GetAudioID(7));
        Assert.True(history.audio_id.IsValid());
        Assert.True(history.user.IsEqualTo(first.LoginReply.user));
        Assert.True(history.toUser.IsEqualTo(Unit12));
        Assert.Equal(AUDIOEVENT_DIR.TX_PRIVATE, history.audio_dir);
        Assert.Contains("ended its transmit: 13230 bytes", log.ToString());
        // first saw only START, so ending the transmit adds no status to its callback.
        Assert.Equal(TRANSMIT_STATUS_CHANGE.START, Assert.Single(firstStatus));

        // The channel is free again.
        Assert.True(second.TransmitRequest(AUDIO_DIRECTION.TRANSMIT_RADIO_DEFAULT, User.CreateUnknownId(), 10, s => secondStatus = s));
        // Once first has ended, the same request from second is granted.
        WaitFor(() => secondStatus == TRANSMIT_STATUS_CHANGE.START);
    }

    [Fact]
    public void ReceivesCallsTextsFixesAndAlerts()
    {
        var client = Connected();
        // The wait needs both the stream end and its history event, so the stream's messages have
        // all arrived.
        gateway.Execute("call 1201 0.4");
        WaitFor(() => All<AudioStreamEndMsg>().Length == 1 && All<GWAudioHistoryEventV2>().Length == 1);
        var begin = All<AudioStreamBeginMsg>().Single();
        Assert.Equal(1201UL, begin.aid.SourceUserId);
        Assert.True(begin.fromUser.IsEqualTo(Unit12));
        Assert.Equal(AudioFormatCompression.MSGSM610, begin.audioFormat.compression);
        // Exactly two data messages with samples belong to this stream; empty data messages are
        // not counted.
        Assert.Equal(2, All<AudioStreamDataMsg>().Count(d => d.aid == begin.aid && d.data.Length > 0));
        Assert.True(All<AudioStreamEndMsg>()[0].aid == begin.aid);
        Assert.Equal(AUDIOEVENT_DIR.RX_GROUP, All<GWAudioHistoryEventV2>()[0].audio_dir);

        // Texts are passed on only while allowed (the history event comes after the text).
        client.AllowTexts = false;
        // With AllowTexts false the text's history event still arrives. Because it follows the
        // text, waiting on it shows the text was dropped, not late.
        gateway.Execute("text 1202 not shown");
        WaitFor(() => All<GWTextHistoryEventV2>().Length == 1);
        client.AllowTexts = true;
        gateway.Execute("text 1202 on scene");
        // The client's own "copy" returns as a history event addressed to Unit 13. Waiting for it
        // relies on it coming after "on scene", which was sent earlier.
        client.SendText(Unit13, "copy");
        WaitFor(() => All<GWTextHistoryEventV2>().Any(t => t.text == "copy"));
        var text = All<ReceiveTextMsg>().Single();
        Assert.Equal("on scene", text.text);
        Assert.True(text.user.IsEqualTo(Unit13));
        Assert.True(All<GWTextHistoryEventV2>().Single(t => t.text == "copy").toUser.IsEqualTo(Unit13));

        gateway.Execute("gps 1201 45.5 -73.6 12");
        gateway.Execute("emergency 1202");
        gateway.Execute("callalert 1201");
        // Only the call alert, the last of the three commands, is awaited; the fix and the
        // emergency are read right after it.
        WaitFor(() => All<CallAlertMsg>().Length == 1);
        var fix = All<GPSDataMsg>().Single();
        Assert.Equal(new[] { 45.5f, -73.6f, 12f }, new[] { fix.Lat, fix.Lon, fix.SpeedMph });
        Assert.True(All<EmergencyReceiveMsg>().Single().user.IsEqualTo(Unit13));
        Assert.True(All<CallAlertMsg>().Single().user.IsEqualTo(Unit12));
    }

    [Fact]
    public void ImmediateLocationIsAnsweredWithTheLastFix()
    {
        var client = Connected();
        // Before any fix is known, the request is answered with Fail and no GPS data.
        client.ImmediateLocationRequest(Unit12, false);
        WaitFor(() => All<ImmediateLocationResponseMsg>().Length == 1);
        Assert.Equal(ImmediateLocationRadioState.Fail, All<ImmediateLocationResponseMsg>()[0].state);
        Assert.Empty(All<GPSDataMsg>());

        gateway.Execute("gps 1201 45.5 -73.6 12");
        client.ImmediateLocationRequest(Unit12, false);
        // After the "gps" command, the second request is answered Found with the stored position,
        // and the wait also needs two GPSDataMsg in got.
        WaitFor(() => All<ImmediateLocationResponseMsg>().Length == 2 && All<GPSDataMsg>().Length == 2);
        var found = All<ImmediateLocationResponseMsg>()[1];
        Assert.Equal(ImmediateLocationRadioState.Found, found.state);
        Assert.True(found.user.IsEqualTo(Unit12));
        Assert.Equal(new[] { 45.5f, -73.6f }, new[] { found.lat, found.lon });
    }
}
