using System;
using Shared;

namespace TurboVUi
{
    /// <summary>
    /// Base gateway history record, the twin of the client-side HistoryEvent: IsEqual checks id,
    /// time, channel, zone and user, and gatewayMAC takes no part in it.
    /// </summary>
    [Serializable]
    public class GWHistoryEvent
    {
        public uint uid;

        public ulong gatewayMAC;

        public DateTime timestamp;

        public ushort chan;

        public ushort zone;

        public User user = new User();

        public GWHistoryEvent() { }
        public GWHistoryEvent(DateTime dt, User user, ushort chan, ushort zone)
        {
            this.timestamp = dt;
            this.user = user;
            this.chan = chan;
            this.zone = zone;
        }

        public virtual void OnRemove()
        {

        }

        public virtual string GetDetails()
        {
            return "";
        }

        public virtual bool IsEqual(GWHistoryEvent other)
        {
            if (other == null ||
            this.uid != other.uid ||
            this.timestamp != other.timestamp ||
            this.chan != other.chan ||
            this.zone != other.zone) return false;

            if (this.user != other.user)
            {
                if (this.user == null || !(this.user.IsEqualTo(other.user))) return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Version 2 gateway history record: the V1 fields plus the names of the gateway, zone and
    /// channel it was heard on. Built from a V1 event by matching field names.
    /// </summary>
    [Serializable]
    public class GWHistoryEventV2
    {
        public uint uid;

        public ulong gatewayMAC;

        public string gatewayName = "";

        public string gatewayIPAddress = "";

        public DateTime timestamp;

        public ushort chan;

        public ushort zone;

        public string zoneName = "";

        public string channelName = "";

        public User user = new User();

        public GWHistoryEventV2() { }
        public GWHistoryEventV2(GWHistoryEvent e)
        {
            ObjectCloner.CopyFieldsByName(e, this);
        }
        public GWHistoryEventV2(DateTime dt, User user, ushort chan, ushort zone)
        {
            this.timestamp = dt;
            this.user = user;
            this.chan = chan;
            this.zone = zone;
        }

        public virtual string GetDetails()
        {
            return "";
        }

        /// <summary>
        /// The names and gatewayMAC take no part in equality, as in V1.
        /// </summary>
        public virtual bool IsEqual(GWHistoryEventV2 other)
        {
            if (other == null ||
            this.uid != other.uid ||
            this.timestamp != other.timestamp ||
            this.chan != other.chan ||
            this.zone != other.zone) return false;

            if (this.user != other.user)
            {
                if (this.user == null || !(this.user.IsEqualTo(other.user))) return false;
            }

            return true;
        }
    }

    [Serializable]
    public class GWAudioHistoryEventV2 : GWHistoryEventV2
    {
        public AudioID audio_id = new AudioID();
        public TimeSpan event_elaps = new TimeSpan();
        public AUDIOEVENT_DIR audio_dir;
        public User toUser = new User();
        public int toGroup;

        public GWAudioHistoryEventV2() { }
    }

    /// <summary>
    /// A telemetry report from a radio: the base fields only.
    /// </summary>
    [Serializable]
    public class GWTelemetryHistoryEventV2 : GWHistoryEventV2
    {
        public GWTelemetryHistoryEventV2() { }
    }
}
