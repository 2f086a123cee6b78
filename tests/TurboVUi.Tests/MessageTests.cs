/*
 * Round-trips the protocol's messages through CompactSerializer and checks that each copy
 * serializes to the same bytes. The families of messages are covered one by one, and then every
 * public parameterless class in the TurboVUi namespace is covered by reflection. The file also
 * checks the gateway id taken from a MAC address and the parsing of TurboVUiEndPoint. RoundTrip
 * calls RegisterTypes.Init on every use, and the second test shows that repeated calls are
 * accepted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CustomSerializer;
using mototrbo_lib.XCMP;
using TurboVUi;
using Xunit;

public class MessageTests
{
    static readonly User Radio = User.CreateRadioId(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MOTOROLA, 1201, "Unit 12");
    static readonly User Group = User.CreateGroupId(9, "Fire");
    static readonly DateTime When = new DateTime(2026, 3, 10, 8, 30, 15, DateTimeKind.Utc);

    static T RoundTrip<T>(T msg)
    {
        // Types must be registered before they are serialized, and test order is not fixed, so
        // each round trip registers first.
        RegisterTypes.Init();
        byte[] data = CompactSerializer.Serialize(msg);
        object back = CompactSerializer.Deserialize(data);
        Assert.IsType<T>(back);
        // Equal field by field: the copy writes the same bytes.
        Assert.Equal(data, CompactSerializer.Serialize(back));
        return (T)back;
    }

    [Fact]
    public void EveryFamilyOfMessagesRoundTrips()
    {
        var login = RoundTrip(new LoginRequest(LICENSE_TYPE.LICENSE_TYPE_DISPATCHER, "disp", "pw", "ops", "PC1", new[] { "127.0.0.1" }, "01:02:03:04:05:06", 3, 2));
        Assert.Equal(new[] { "127.0.0.1" }, login.ip);
        // receiveAudioCompression is not a constructor argument; after the round trip it holds
        // MSGSM610.
        Assert.Equal(AudioFormatCompression.MSGSM610, login.receiveAudioCompression);
        var reply = RoundTrip(new LoginReply(new UserAccount("disp", "pw", true), LOGIN_REPLY.LOGIN_REPLY_VIEW_ONLY, User.CreateClientId(7, "disp"), 0, 3, 2, 1, RadioConnectionType.None));
        Assert.Equal(LOGIN_REPLY.LOGIN_REPLY_VIEW_ONLY, reply.response);
        Assert.True(reply.account.isAdmin);

        // The audio id combines the radio user, a number and a gateway id.
        var aid = new AudioID(Radio, 5, 0x060504030201);
        var begin = RoundTrip(new AudioStreamBeginMsg(aid, new PCMAudioFormat(8000, 16, AudioFormatCompression.OpenGSM), AudioStreamType.RX, Group, Radio, 9, 1));
        Assert.True(begin.aid == aid);
        Assert.True(begin.fromUser.IsEqualTo(Radio));
        Assert.Equal(new byte[] { 1, 2, 3 }, RoundTrip(new AudioStreamDataMsg(aid, 65535, new byte[] { 1, 2, 3 })).data);

        Assert.Equal((XCMP_PWR_LEVEL)1, RoundTrip(new PwrStateMsg((XCMP_PWR_LEVEL)1)).level);
        Assert.Equal(7, RoundTrip(new ChannelZoneStateMsg(7, 2)).chan);
        Assert.Equal("Unit 12", RoundTrip(new CallAlertMsg(Radio)).user.name);

        var text = RoundTrip(new SendTextMsgV2(Radio, "report in", TimeSpan.FromSeconds(30), 4));
        Assert.Equal(TimeSpan.FromSeconds(30), text.delayBeforeSending);

        // The reply carries arrays of three kinds of history event, and each one must come back.
        var history = new QueryHistoryReply(When, Radio, false, 50,
            new[] { new GWAudioHistoryEventV2 { timestamp = When, user = Radio, toUser = Group, audio_id = aid, audio_dir = AUDIOEVENT_DIR.RX_GROUP, event_elaps = TimeSpan.FromSeconds(12) } },
            new[] { new GWTextHistoryEventV2(new GWTextHistoryEvent(When, Radio, 1, 2, Group, "on scene")) },
            new[] { new GWEmergencyHistoryEventV2(new GWEmergencyHistoryEvent(When, Radio, 1, 2)) });
        var back = RoundTrip(history);
        Assert.True(back.audio[0].audio_id == aid);
        // GetDetails on the deserialized event only works if its toUser came back with its id and
        // name.
        Assert.Equal("To 9 Fire : on scene", back.text[0].GetDetails());
        Assert.True(back.emergency[0].IsEqual(history.emergency[0]));

        var settings = new SetGatewaySettingsMsg { RadioId = 100, GatewayVersion = "1.2", accounts = new[] { new UserAccount("a", "b", false) }, aliases = new[] { new RadioAlias(true) { name = "Fire", mototrboId = 9 } } };
        // NetworkInfo is set after the initializer, so a new SetGatewaySettingsMsg must already
        // hold one.
        settings.NetworkInfo.MACAddress = "01:02:03:04:05:06";
        var settingsBack = RoundTrip(settings);
        Assert.Equal("01:02:03:04:05:06", settingsBack.NetworkInfo.MACAddress);
        Assert.Equal("Fire", settingsBack.aliases[0].name);

        var gps = RoundTrip(new GPSDataMsg { DateTime = When, User = Radio, Lat = 45.5f, Lon = -73.6f, GatewayName = "gw" });
        Assert.Equal(45.5f, gps.Lat);
        // Passing true gives UNAVAILABLE as the status, and the speed set on the struct survives
        // the trip.
        var presence = RoundTrip(new UserStatusChangeMsgV2(new UserAvailabilityStructV2(Radio) { speed = 12 }, true));
        Assert.Equal(12, presence.status[0].speed);
        Assert.Equal(USER_AVAILABILITY_STATUS.UNAVAILABLE, presence.status[0].status);

        Assert.Equal(new[] { "127.0.0.1" }, RoundTrip(new PatchUpdateMsg(3, new[] { "127.0.0.1" })).Ips);
        var display = RoundTrip(new RadioDisplay2Msg(new[] { new RadioDisplayLineMsg("CH 1") }));
        Assert.Equal("CH 1", display.lines[0].Text);
        var indicators = RoundTrip(new IndicatorsUpdateMsg(new[] { (INDICATOR_ID)3 }, new byte[] { 1 }));
        // The INDICATOR_ID array comes back as a short[] in ind_id.
        Assert.Equal(new short[] { 3 }, indicators.ind_id);

        var icu = new ICUSetSettings { Name = "icu", RadioId = 5, Zones = new[] { new Zone(1, "Z", true, new[] { new Channel(1, "C", true, CHANNEL_TYPE.UKNOWN) }) } };
        // GPSPollList is a list that ICUSetSettings creates itself; it is filled after
        // construction.
        icu.GPSPollList.Add(1201);
        var icuBack = RoundTrip(icu);
        Assert.Equal("C", icuBack.Zones[0].channels[0].name);
        Assert.Equal(new List<uint> { 1201 }, icuBack.GPSPollList);
    }

    [Fact]
    public void InitRegistersEveryMessageTypeAndEachRoundTrips()
    {
        RegisterTypes.Init();
        RegisterTypes.Init();
        var unregistered = new List<string>();
        // The filter keeps the classes that Activator.CreateInstance can build with no arguments,
        // and each default instance goes through the serializer.
        foreach (Type t in typeof(User).Assembly.GetTypes().Where(t => t.Namespace == "TurboVUi" && t.IsClass && t.IsPublic && !t.IsAbstract && !t.ContainsGenericParameters && t.GetConstructor(Type.EmptyTypes) != null))
        {
            byte[] data;
            // Only the exact "Type not registered" message is treated as unregistered; any other
            // exception fails the test. The names of message and GW types are then sorted
            // ordinally, so culture does not change their order, and they must equal the expected
            // list exactly.
            try { data = CompactSerializer.Serialize(Activator.CreateInstance(t)); }
            catch (Exception e) when (e.Message == "Type not registered: " + t) { unregistered.Add(t.Name); continue; }
            object back = CompactSerializer.Deserialize(data);
            Assert.IsType(t, back);
            Assert.Equal(data, CompactSerializer.Serialize(back));
        }
        // Messages the list leaves out (RadioDisplayStyleMsg only travels inside a display line).
        Assert.Equal(new[] { "ConfigGeneralSettingsMsg", "ConfigRadioAliasesMsg", "ConfigUserAccountsMsg", "GWGPSHistoryEvent", "GWUserStatusHistoryEvent", "RadioDisplayStyleMsg", "TxCallAlertStatusMsg", "UpdateRadioStateMsg" },
            unregistered.Where(n => n.EndsWith("Msg") || n.StartsWith("GW")).OrderBy(n => n, StringComparer.Ordinal).ToArray());
    }

    [Fact]
    public void GatewayIdComesFromTheMacAddress()
    {
        User gw = User.CreateGatewayId(new NetworkInfo { MACAddress = "01:02:03:04:05:06" }, "gw");
        // The first octet of the MAC becomes the lowest byte of the id.
        Assert.Equal(0x060504030201UL, gw.id);
        Assert.True(gw.isGateway);
    }

    [Fact]
    public void EndPointParsesWithAndWithoutPort()
    {
        // Without a port, 48222 is used, so an explicit 48222 gives an equal endpoint; a host name
        // is not accepted.
        Assert.Equal(48222, TurboVUiEndPoint.Parse("127.0.0.1").Port);
        Assert.True(TurboVUiEndPoint.Parse("127.0.0.1:48222").IsEqualTo(TurboVUiEndPoint.Parse("127.0.0.1")));
        Assert.False(TurboVUiEndPoint.Parse("127.0.0.1:5000").IsEqualTo(TurboVUiEndPoint.Parse("127.0.0.1")));
        Assert.Equal("127.0.0.1:5000", TurboVUiEndPoint.Parse("127.0.0.1:5000").ToString());
        Assert.ThrowsAny<Exception>(() => TurboVUiEndPoint.Parse("localhost"));
    }
}
