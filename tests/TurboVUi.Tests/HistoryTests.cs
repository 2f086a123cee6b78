/*
 * Stores one history event of each kind in an Archive and reads each back. The checks cover its
 * type, its equality, the common fields, the fields of its kind and text search. The file then
 * checks that gateway events convert into client events, and it checks their details text and
 * their comparisons. Fill sets the fields that all kinds share, so the events differ only by kind,
 * by their own fields and by minute.
 */
using System;
using System.Linq;
using DBManagerLib;
using mototrbo_lib.XCMP;
using TurboVUi;
using Xunit;

public class HistoryTests
{
    /// <summary>
    /// Every event falls in the hour after Day, which is the hour each Query spans.
    /// </summary>
    static readonly DateTime Day = new DateTime(2026, 3, 10, 8, 0, 0, DateTimeKind.Utc);
    static readonly User Radio = User.CreateRadioId(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MOTOROLA, 1201, "Unit 12");
    static readonly User Group = User.CreateGroupId(9, "Fire");

    /// <summary>
    /// Returns T so each filled event keeps its concrete type in the initializer; minute sets the
    /// timestamp.
    /// </summary>
    static T Fill<T>(T evt, int minute) where T : HistoryEventV2
    {
        evt.timestamp = Day.AddMinutes(minute);
        evt.user = Radio;
        evt.chan = 3;
        evt.zone = 1;
        evt.gatewayName = "gateway1";
        evt.gatewayIPAddress = "127.0.0.1";
        // The MAC is stored as a ulong and compared back in the field check below.
        evt.gatewayMAC = 0x060504030201;
        evt.zoneName = "North";
        evt.channelName = "Dispatch";
        return evt;
    }

    [Fact]
    public void EachKindIsStoredReadBackEqualAndFoundByType()
    {
        HistoryEventV2[] events = {
            Fill(new AudioHistoryEventV2 { toUser = Group, toGroup = 9, audio_id = new AudioID(Radio, 4, 1), event_elaps = TimeSpan.FromSeconds(12.5), audio_dir = AUDIOEVENT_DIR.RX_GROUP }, 0),
            Fill(new TextHistoryEventV2 { toUser = Group, text = "smoke on ridge" }, 1),
            Fill(new CallAlertHistoryEventV2 { toUser = Group }, 2),
            Fill(new EmergencyHistoryEventV2(), 3),
            Fill(new GPSHistoryEventV2(Day, Radio, 3, 1, 45.5f, -73.6f, 40), 4),
            Fill(new UserStatusHistoryEventV2(Day, Radio, 3, 1, true), 5),
        };
        // The using block disposes the archive at the end of the test.
        using (var archive = new Archive())
        {
            foreach (HistoryEventV2 evt in events)
                archive.Manager.Insert(evt.timestamp, evt);
            // FlushQueue runs before the first Query so the inserted events can be read.
            archive.Manager.FlushQueue();

            foreach (HistoryEventV2 evt in events)
            {
                // Each type occurs once, so a query by a single type yields one result; an empty
                // term array applies no text filter.
                var found = archive.Query(Day, Day.AddHours(1), false, false, new string[0], evt.GetType());
                // The viewer's test: a HistoryEvent, read as a HistoryEventV2.
                object data = found.Single().Data;
                // Data must be a HistoryEvent, castable to HistoryEventV2, and still of its
                // concrete type.
                Assert.True(data is HistoryEvent);
                HistoryEventV2 back = (HistoryEventV2)data;
                Assert.IsType(evt.GetType(), back);
                Assert.True(back.IsEqual(evt));
                Assert.Equal(evt.timestamp, found.Single().Timestamp);
                // Assert.Equal compares the boxed values with Equals, so the MAC literal carries
                // UL to match the boxed ulong field; a boxed long would not be equal.
                Assert.Equal(new object[] { "gateway1", "127.0.0.1", 0x060504030201UL, "North", "Dispatch", "Unit 12" },
                    new object[] { back.gatewayName, back.gatewayIPAddress, back.gatewayMAC, back.zoneName, back.channelName, back.user.name });
            }

            var audio = (AudioHistoryEventV2)archive.Query(Day, Day.AddHours(1), false, false, new string[0], typeof(AudioHistoryEventV2)).Single().Data;
            Assert.True(audio.toUser.IsEqualTo(Group));
            Assert.Equal(9, audio.toGroup);
            Assert.True(audio.audio_id == new AudioID(Radio, 4, 1));
            Assert.Equal(TimeSpan.FromSeconds(12.5), audio.event_elaps);
            Assert.Equal(AUDIOEVENT_DIR.RX_GROUP, audio.audio_dir);
            var gps = (GPSHistoryEventV2)archive.Query(Day, Day.AddHours(1), false, false, new string[0], typeof(GPSHistoryEventV2)).Single().Data;
            Assert.Equal(new[] { 45.5f, -73.6f, 40f }, new[] { gps.lat, gps.lon, gps.speed });
            Assert.True(((UserStatusHistoryEventV2)archive.Query(Day, Day.AddHours(1), false, false, new string[0], typeof(UserStatusHistoryEventV2)).Single().Data).available);
            Assert.True(((CallAlertHistoryEventV2)archive.Query(Day, Day.AddHours(1), false, false, new string[0], typeof(CallAlertHistoryEventV2)).Single().Data).toUser.IsEqualTo(Group));

            // Text is searchable, and so is the user's name.
            var text = archive.Query(Day, Day.AddHours(1), false, false, new[] { "ridge" }, typeof(TextHistoryEventV2), typeof(AudioHistoryEventV2));
            // "ridge" occurs only in the text event, so one of the two types is found.
            Assert.Equal("smoke on ridge", ((TextHistoryEventV2)text.Single().Data).text);
            // "Fire" is the group's name, held in toUser by the text and audio events; the
            // emergency event has no toUser, so the count is two.
            Assert.Equal(2, archive.Query(Day, Day.AddHours(1), false, false, new[] { "Fire" }, typeof(TextHistoryEventV2), typeof(AudioHistoryEventV2), typeof(EmergencyHistoryEventV2)).Count);
            // All six types with no search terms give back all six events.
            Assert.Equal(6, archive.Query(Day, Day.AddHours(1), false, false, new string[0], events.Select(e => e.GetType()).ToArray()).Count);
        }
    }

    [Fact]
    public void GatewayEventsBecomeClientEventsByFieldName()
    {
        var gw = new GWTextHistoryEvent(Day, Radio, 3, 1, Group, "on scene") { uid = 5 };
        // The client event is built from the gateway event, and GetDetails gives "To <id> <name> :
        // <text>".
        var client = new TextHistoryEvent(gw);
        Assert.Equal("To 9 Fire : on scene", client.GetDetails());
        Assert.Equal(5u, client.uid);
        var v2 = new GWTextHistoryEventV2(gw);
        Assert.True(v2.IsEqual(new GWTextHistoryEventV2(gw)));
        Assert.False(v2.IsEqual(new GWTextHistoryEventV2(new GWTextHistoryEvent(Day, Radio, 3, 1, Group, "other"))));
        var audio = new AudioHistoryEvent(new GWAudioHistoryEvent(Day, Radio, Group, 9, 3, 1, new AudioID(Radio, 4, 1), TimeSpan.FromSeconds(12.34), AUDIOEVENT_DIR.RX_GROUP));
        // 12.34 s is shown with one decimal. Building the expected text with 12.3.ToString() makes
        // it match in any culture's decimal sign.
        Assert.Equal("RX Group Call from (9 Fire) on group (9)   (" + 12.3.ToString() + "s)", audio.GetDetails());
        var gps = new GWGPSHistoryEventV2(Day, Radio, 3, 1, 45.0001f, 10, 0);
        // Latitudes 0.0008 apart, with a last argument of 0 and 99, compare equal; latitudes
        // 0.0099 apart do not.
        Assert.True(gps.IsEqual(new GWGPSHistoryEventV2(Day, Radio, 3, 1, 45.0009f, 10, 99)));
        Assert.False(gps.IsEqual(new GWGPSHistoryEventV2(Day, Radio, 3, 1, 45.01f, 10, 0)));
    }
}
