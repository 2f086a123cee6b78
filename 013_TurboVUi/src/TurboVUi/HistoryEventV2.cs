/*
 * Declares the serializable client-side history records of version 2: one base that adds name
 * fields to HistoryEvent, and one subclass for each kind of event that adds only that kind's own
 * fields. The constructors that take values pass time, user, channel and zone down to
 * HistoryEvent, and the parameterless ones leave every field at its initial value.
 */
using System;
using DBManagerLib;

namespace TurboVUi
{
    /// <summary>
    /// Version 2 client history record, as the archive keeps it: the V1 fields plus the names of
    /// the gateway, zone and channel it was heard on. The twins on the gateway side are the
    /// GW*HistoryEventV2 classes.
    /// </summary>
    [Serializable()]
    public class HistoryEventV2 : HistoryEvent
    {
        public string gatewayName = "";

        public string gatewayIPAddress = "";

        public string zoneName = "";

        public string channelName = "";

        public HistoryEventV2() { }
        /// <summary>
        /// The four name fields stay empty here, since only the values passed reach HistoryEvent's
        /// constructor.
        /// </summary>
        public HistoryEventV2(DateTime dt, User user, ushort chan, ushort zone)
            : base(dt, user, chan, zone)
        {
        }
    }

    [Serializable()]
    public class AudioHistoryEventV2 : HistoryEventV2
    {
        /// <summary>
        /// Starts as a new AudioID rather than null, so a record built without arguments still has
        /// one.
        /// </summary>
        public AudioID audio_id = new AudioID();

        public AUDIOEVENT_DIR audio_dir;

        public int toGroup;

        public TimeSpan event_elaps = new TimeSpan();

        public User toUser = new User();

        public AudioHistoryEventV2() { }
    }

    [Serializable()]
    public class CallAlertHistoryEventV2 : HistoryEventV2
    {
        public User toUser = new User();

        public CallAlertHistoryEventV2() { }
    }

    [Serializable()]
    public class EmergencyHistoryEventV2 : HistoryEventV2
    {
        public EmergencyHistoryEventV2() { }
    }

    [Serializable()]
    public class GPSHistoryEventV2 : HistoryEventV2
    {
        /// <summary>
        /// Stored as passed, with no range check; StopHistoryEvent always passes 0 for speed.
        /// </summary>
        public float lat, lon, speed;

        public GPSHistoryEventV2() { }
        public GPSHistoryEventV2(DateTime dt, User srcUser, ushort chan, ushort zone,
            float lat, float lon, float speed) : base(dt, srcUser, chan, zone)
        {
            this.lat = lat;
            this.lon = lon;
            this.speed = speed;
        }
    }

    [Serializable()]
    public class TextHistoryEventV2 : HistoryEventV2
    {
        public User toUser = new User();

        [Queryable]
        public string text;

        public TextHistoryEventV2() { }
    }

    [Serializable()]
    public class UserStatusHistoryEventV2 : HistoryEventV2
    {
        /// <summary>
        /// False unless the five-argument constructor sets it.
        /// </summary>
        public bool available;

        public UserStatusHistoryEventV2() { }
        public UserStatusHistoryEventV2(DateTime dt, User srcUser, ushort chan, ushort zone, bool available)
            : base(dt, srcUser, chan, zone)
        {
            this.available = available;
        }
    }
}
