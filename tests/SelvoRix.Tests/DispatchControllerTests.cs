/*
 * Starts full DispatchController instances against local gateways and checks connection, failover,
 * calls, received audio, missed calls and GPS handling end to end. Results are read back from the
 * console's archive through Archived, which flushes the database queue and queries one event type
 * within an hour either side of now. Waiting is done by polling with Until; fixed sleeps appear
 * only where a test must show something did not happen or let a transmit run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DBManagerLib;
using GatewayStandIn;
using GPSHandler;
using SelvoRix;
using Shared;
using TurboVUi;
using Xunit;

/// <summary>
/// DispatchController with gateway stand-ins on 127.0.0.1.
/// </summary>
[Collection("Console")]
public class DispatchControllerTests : ConsoleTestBase
{
    static List<T> Archived<T>(DispatchController console) where T : HistoryEventV2
    {
        // Queued events are flushed first so the query sees what has happened so far.
        console.DBManager.FlushQueue();
        // One hour either side of now covers the events a test makes.
        var query = new SQLiteDatabaseQuery(DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddHours(1), false, false, new string[0], new[] { typeof(T) });
        return Archive.FirstPage(console.DBManager.QueryDatabase(query)).Select(o => o.Data).OfType<T>().ToList();
    }

    [Fact]
    public void ConnectsToItsGatewaysAsTheLicenceAllows()
    {
        Gateway first = StandIn(), second = StandIn();
        var replies = new List<LOGIN_REPLY>();
        // A licence for one connection with two gateways configured.
        DispatchController console = Console(1, null, To(At(first.Port)), To(At(second.Port)));
        console.OnClientConnectionChange += (c, r) => { lock (replies) replies.Add(r.response); };

        // Both radios listed means the first gateway's subscribers have arrived.
        Until(() => console.DispatchSubscriberList.GetAllUserStatuses().Length == 2);
        TurboVUi_Gateway_Client[] clients = console.ClientManager.GetAllClients();
        Assert.True(clients[0].IsConnected());
        Assert.Equal(Gateway.Name, console.DispatchSubscriberList.GetUserStatus(Unit1).GroupNames.Single());
        // GetClientFromUser returns the same shared properties object as the client that reported
        // the radio.
        Assert.Same(SharedClientProperties.GetProperties(clients[0]), console.GetClientFromUser(Unit1));
        first.Execute("emergency 1002");
        Until(() => console.DispatchSubscriberList.GetUserStatus(Unit2).HasEmergency);
        // One licensed connection: the second gateway is never tried.
        Thread.Sleep(6000);
        // After the six-second wait the second client is still not connected.
        Assert.False(clients[1].IsConnected());
        Assert.Equal(1, console.GetLicense().MaxConnections);

        // A wrong password brings an incorrect-password reply, and the console lists no
        // subscribers.
        DispatchController refused = Console(0, null, To(At(first.Port), "wrong"));
        var refusals = new List<LOGIN_REPLY>();
        refused.OnClientConnectionChange += (c, r) => { lock (refusals) refusals.Add(r.response); };
        Until(() => { lock (refusals) return refusals.Contains(LOGIN_REPLY.LOGIN_REPLY_INCORRECT_PASSWORD); });
        Assert.Empty(refused.DispatchSubscriberList.GetAllUserStatuses());
    }

    [Fact]
    public void FailsOverToTheSecondaryAndReturnsToThePrimary()
    {
        // Nothing listens on the primary port at first, so the client has to use the secondary.
        int primaryPort = FreePort();
        Gateway secondary = StandIn();
        DispatchController console = Console(0, null, To(At(primaryPort), secondary: At(secondary.Port)));
        TurboVUi_Gateway_Client client = console.ClientManager.GetAllClients().Single();
        Until(() => client.IsConnected() && client.Host.Port == secondary.Port);

        // Once a gateway listens on the primary port the client moves back to it; the limit is
        // raised to 45 seconds.
        StandIn(primaryPort);
        Until(() => client.IsConnected() && client.Host.Port == primaryPort, 45);
    }

    [Fact]
    public void CallsGoDirectToOneGatewayAndBufferedToSeveral()
    {
        Gateway first = StandIn(), second = StandIn();
        DispatchController console = Console(0, null, To(At(first.Port)), To(At(second.Port)));
        Until(() => console.ClientManager.GetAllClients().All(c => c.IsConnected()));
        SharedClientProperties[] clients = console.GetAllClients();
        var selected = new List<User>();
        console.OnSelectedUserChanged += (u, c) => selected.Add(u);
        console.SelectedUser = Unit1;
        Assert.Equal(new[] { Unit1 }, selected);

        // Direct: the one gateway's stream comes back as its history event when the call ends.
        console.BeginCall(new[] { clients[0] }, Unit1, false, true, null);
        // A direct call to one client counts one transmitting client.
        Assert.Equal(1, RadioTransmit.TransmittingClientCount());
        Thread.Sleep(500);
        console.EndCall();
        // The call becomes one archived audio event once it ends.
        Until(() => Archived<AudioHistoryEventV2>(console).Count == 1);

        // Buffered after the call: each gateway gets the recording once the call has ended.
        console.BeginCall(clients, Unit2, true, true, new byte[2000]);
        Thread.Sleep(500);
        // While the buffered call is open nothing new is archived: still only the first call's
        // event.
        Assert.Single(Archived<AudioHistoryEventV2>(console));
        console.EndCall();
        // After it ends each of the two gateways adds one event: 1 + 2 = 3.
        Until(() => Archived<AudioHistoryEventV2>(console).Count == 3);
        // All three archived calls are private transmits.
        Assert.All(Archived<AudioHistoryEventV2>(console), a => Assert.Equal(AUDIOEVENT_DIR.TX_PRIVATE, a.audio_dir));

        // A refused transmit ends the call at once.
        var holder = new TurboVUi_Gateway_Client(LICENSE_TYPE.LICENSE_TYPE_DISPATCHER, new TurboVUiEndPoint(IPAddress.Loopback, first.Port), "other", "secret");
        holder.Connect();
        Assert.True(holder.TransmitRequest(AUDIO_DIRECTION.TRANSMIT_RADIO_DEFAULT, Unit1, 9, s => { }));
        Thread.Sleep(500);
        int ended = 0;
        OnEndTransmitDel onEnd = () => Interlocked.Increment(ref ended);
        RadioTransmit.OnEndTransmit += onEnd;
        try
        {
            console.BeginCall(new[] { clients[0] }, Unit1, false, true, null);
            // The console's transmit is refused and ends, raising OnEndTransmit once.
            Until(() => ended == 1);
        }
        finally
        {
            // The static handler is removed in finally so later tests do not count into it, and
            // the holding client is disconnected.
            RadioTransmit.OnEndTransmit -= onEnd;
            holder.Disconnect();
        }
    }

    [Fact]
    public void ReceivedCallsAreRecordedAndMissedUntilCalledBack()
    {
        Gateway gateway = StandIn();
        DispatchController console = Console(0, null, To(At(gateway.Port)));
        Until(() => console.ClientManager.GetAllClients().Single().IsConnected());

        // The gateway plays a call from radio 1001 to the console.
        gateway.Execute("call 1001 0.5");
        Until(() => Archived<AudioHistoryEventV2>(console).Count == 1);
        AudioHistoryEventV2 call = Archived<AudioHistoryEventV2>(console).Single();
        // A received call is archived as a group receive.
        Assert.Equal(AUDIOEVENT_DIR.RX_GROUP, call.audio_dir);
        string recording = DispatchController.GetDBPathFromAudioEvent(console.DBManager, call);
        // The test waits until the recording file exists and holds more than 1000 bytes.
        Until(() => File.Exists(recording) && new FileInfo(recording).Length > 1000);
        // The caller becomes the selected missed call.
        Assert.Equal(Unit1.id, console.MissedCallManager.SelectedMissedCall.id);

        console.BeginCall(console.GetAllClients(), Unit1, false, true, null);
        console.EndCall();
        // Calling the radio back removes it from the missed list.
        Assert.False(console.MissedCallManager.DoesListContainUser(Unit1));
    }

    [Fact]
    public void AFullMissedCallListDropsItsOldestCallForANewOne()
    {
        var missed = new DispatchCore.MissedCallManager { MissedCallListSize = 1 };
        missed.AddMissedCall(Unit1, null);
        // With the list full at one, adding Unit2 drops Unit1, returns true and selects the new
        // call.
        Assert.True(missed.AddMissedCall(Unit2, null));
        Assert.Equal(new[] { Unit2 }, missed.GetAllMissedCalls());
        Assert.Same(Unit2, missed.SelectedMissedCall);
    }

    [Fact]
    public void ACallWhileTheGatewayIsDownLeavesTheNextCallFree()
    {
        int port = FreePort();
        Gateway gateway = StandIn(port);
        DispatchController console = Console(0, null, To(At(port)));
        TurboVUi_Gateway_Client client = console.ClientManager.GetAllClients().Single();
        Until(() => client.IsConnected());
        gateway.Dispose();
        Until(() => !client.IsConnected());
        // This call is begun while the gateway is down; the rest of the test shows it does not
        // block the next one.
        console.BeginCall(console.GetAllClients(), Unit1, false, true, null);

        // A gateway on the same port lets the client reconnect.
        StandIn(port);
        Until(() => client.IsConnected());
        console.BeginCall(console.GetAllClients(), Unit1, false, true, null);
        // The new call counts one transmitting client.
        Assert.Equal(1, RadioTransmit.TransmittingClientCount());
        console.EndCall();
    }

    [Fact]
    public void FixesReachTheMapTheArchiveAndTheFences()
    {
        Gateway gateway = StandIn();
        // A 0.1-degree square from 45,-122 to 45.1,-121.9 with an inside hit test.
        var fence = new GeoFenceData("Yard", Color.Red, new[] { new PointDoubleData(45, -122), new PointDoubleData(45, -121.9), new PointDoubleData(45.1, -121.9), new PointDoubleData(45.1, -122) });
        fence.AddFenceCondition(new FenceConditionFileSettings(0, new User[0], "", FenceType.HIT_TEST, HitTestType.INSIDE));
        DispatchController console = Console(0, s => s.gpsSettings.AddGeofence(fence), To(At(gateway.Port)));
        var met = new List<DBObject>();
        console.OnFenceConditionMet += (state, stored) => { lock (met) met.Add(stored); };
        Until(() => console.ClientManager.GetAllClients().Single().IsConnected());

        gateway.Execute("gps 1001 45.05 -121.95 10");
        // The fix at 45.05,-121.95 lies inside the square and meets the condition once.
        Until(() => { lock (met) return met.Count == 1; });
        Until(() => console.GPSController.GetGPSUserFor(Unit1).MostRecentPoint != null);
        Assert.Equal(45.05, console.GPSController.GetGPSUserFor(Unit1).MostRecentPoint.Point.Lat, 4);
        // The fix itself is archived as a GPS event, and the met condition as its own event
        // carrying the fence name.
        Until(() => Archived<GPSHistoryEventV2>(console).Count == 1);
        GeoFenceConditionHistoryEvent stored = Archived<GeoFenceConditionHistoryEvent>(console).Single();
        Assert.Equal("Yard", stored.Name);
        Assert.Equal("Yard", ((GeoFenceConditionHistoryEvent)met[0].Data).Name);

        // Immediate locate: answered from the last fix, and timed out for a radio without one.
        var states = new List<RequestAndWaitState>();
        console.GPSImmediateLocationRequester.OnStateChange += (s, r) => { lock (states) states.Add(s); };
        // Unit1 gets ten seconds; Unit2 below gets one, as it is expected to time out.
        console.GPSImmediateLocationRequester.Request(Unit1, console.GetAllClients(), TimeSpan.FromSeconds(10));
        Until(() => { lock (states) return states.Contains(RequestAndWaitState.Success); });
        console.GPSImmediateLocationRequester.Request(Unit2, console.GetAllClients(), TimeSpan.FromSeconds(1));
        Until(() => { lock (states) return states.Contains(RequestAndWaitState.TimedOut); });
    }
}
