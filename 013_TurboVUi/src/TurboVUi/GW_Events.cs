/*
 * Concrete history events, one class per kind: audio calls, call alerts, emergencies, GPS
 * positions, text messages and user status. Each extends GWHistoryEvent, whose constructor takes
 * time, source user, channel and zone, and each adds its own public fields. GetDetails renders a
 * one-line text. IsEqual requires the same class, then base equality, then matching own fields.
 * All classes are marked Serializable and keep a parameterless constructor.
 */
using System;
using System.Linq;

namespace TurboVUi
{
    [Serializable]
    public class GWAudioHistoryEvent : GWHistoryEvent
    {
        /// <summary>
        /// Fields are preset to empty objects, so a parameterless instance has non-null users and
        /// ids.
        /// </summary>
        public AudioID audio_id = new AudioID();
        public TimeSpan event_elaps = new TimeSpan();
        public AUDIOEVENT_DIR audio_dir;
        public User toUser = new User();
        public int toGroup;

        public GWAudioHistoryEvent() 
        {
        }

        /// <summary>
        /// The source user goes to the base, while the target user, the group, the audio id, the
        /// duration and the direction stay here.
        /// </summary>
        public GWAudioHistoryEvent(DateTime dt, User srcuser, User toUser, int toGroup, 
            ushort chan, ushort zone, AudioID audio_id, TimeSpan event_elaps, AUDIOEVENT_DIR dir)
            : base(dt, srcuser, chan, zone)
        {
            this.toUser = toUser;
            this.toGroup = toGroup;
            this.audio_id = audio_id;
            this.event_elaps = event_elaps;
            this.audio_dir = dir;
        }

        public override void OnRemove()
        {
            // nothing to do
        }

        /// <summary>
        /// The checks are independent ifs, so the last matching case wins; a direction not listed
        /// leaves the text empty apart from the duration.
        /// </summary>
        public override string GetDetails()
        {
            string str = "";

            if (audio_dir == AUDIOEVENT_DIR.TX_PRIVATE) str = "TX Private Call to (" + toUser.ToString() + ")";
            if (audio_dir == AUDIOEVENT_DIR.TX_GROUP) str = "TX Group Call to (" + toUser.ToString() + ")";
            // A toGroup of 0 drops the group part; a toGroup of 5 adds "on group (5)".
            if (audio_dir == AUDIOEVENT_DIR.RX_GROUP && toGroup != 0) str = "RX Group Call from (" + toUser.ToString() + ") on group (" + toGroup.ToString() + ")";
            if (audio_dir == AUDIOEVENT_DIR.RX_GROUP && toGroup == 0) str = "RX Group Call from (" + toUser.ToString() + ")";
            // A private receive names the sender, held in the base user field, while the other
            // directions show toUser.
            if (audio_dir == AUDIOEVENT_DIR.RX_PRIVATE) str = "RX Private Call from (" + this.user.ToString() + ")";
            if (audio_dir == AUDIOEVENT_DIR.INTERCOM) str = "Intercom";
            if (audio_dir == AUDIOEVENT_DIR.RX_MONITOR) str = "Monitor";

            TimeSpan t = this.event_elaps;

            // Durations of zero or less are left out; 12.34 s shows as "(12.3s)".
            if (t.TotalSeconds > 0)
                return str + "   (" + Math.Round(t.TotalSeconds, 1).ToString() + "s)";
            else
                return str;
        }

        public override bool IsEqual(GWHistoryEvent other)
        {
            var otherGW = other as GWAudioHistoryEvent;

            // The as-cast makes an event of a different class compare unequal even when the base
            // fields match.
            if ((otherGW == null ) ||
                (!base.IsEqual(other)) ||
                (this.event_elaps != otherGW.event_elaps) ||
                (this.audio_dir != otherGW.audio_dir) ||
                (this.toGroup != otherGW.toGroup))
            {
                return false;
            }

            // The same reference, including both null, counts as equal; otherwise IsEqualTo
            // decides, and a null here against a non-null other is unequal.
            if (this.toUser != otherGW.toUser)
            {
                if (this.toUser == null || !this.toUser.IsEqualTo(otherGW.toUser))
                {
                    return false;
                }
            }

            // Audio ids follow the same reference-then-IsEqualTo rule as users.
            if (this.audio_id != otherGW.audio_id)
            {
                if (this.audio_id == null || !this.audio_id.IsEqualTo(otherGW.audio_id))
                {
                    return false;
                }
            }

            return true;
        }


    }

    [Serializable]
    public class GWCallAlertHistoryEvent : GWHistoryEvent
    {
        public User toUser = new User();

        public GWCallAlertHistoryEvent() 
        {
        }

        /// <summary>
        /// The source user is passed to the base as fromUser.
        /// </summary>
        public GWCallAlertHistoryEvent(DateTime dt, User fromUser, User toUser, ushort chan, ushort zone)
            : base(dt, fromUser, chan, zone)            
        {
            this.toUser = toUser;
        }

        /// <summary>
        /// The details are a fixed label; toUser is not part of the text.
        /// </summary>
        public override string GetDetails()
        {
            return "Call Alert";            
        }

        /// <summary>
        /// Only the base fields and the target user are compared.
        /// </summary>
        public override bool IsEqual(GWHistoryEvent other)
        {
            var otherGW = other as GWCallAlertHistoryEvent;

            if ((otherGW == null) ||
                (!base.IsEqual(other))               
               )
            {
                return false;
            }

            if (this.toUser != otherGW.toUser)
            {
                if (this.toUser == null || !this.toUser.IsEqualTo(otherGW.toUser))
                {
                    return false;
                }
            }

            return true;
        }
    }

    [Serializable]
    public class GWEmergencyHistoryEvent : GWHistoryEvent
    {
        public GWEmergencyHistoryEvent() 
        {
        }

        public GWEmergencyHistoryEvent(DateTime dt, User user, ushort chan, ushort zone ) 
            : base(dt, user, chan, zone) 
        {
        }

        public override string GetDetails()
        {
            return "Emergency";
        }

        /// <summary>
        /// This event has no fields of its own, so equality comes down to class plus base fields.
        /// </summary>
        public override bool IsEqual(GWHistoryEvent other)
        {
            var otherGW = other as GWEmergencyHistoryEvent;

            if ((otherGW == null) ||
                (!base.IsEqual(other)))
            {
                return false;
            }            
            
            return true;
        }
    }

    [Serializable]
    public class GWGPSHistoryEvent : GWHistoryEvent
    {
        /// <summary>
        /// The tolerance used for coordinate comparison in IsEqual.
        /// </summary>
        public const float _floatError = 0.001f;

        public float lat;
        public float lon;
        public GWGPSHistoryEvent() 
        {
        }

        public GWGPSHistoryEvent(DateTime dt, User srcUser, ushort chan, ushort zone, 
            float lat, float lon):
            base(dt, srcUser, chan, zone)
        {
            this.lat = lat;
            this.lon = lon;
        }

        public override string GetDetails()
        {
            return (string.Format("GPS lat:{0} lon:{1}", lat, lon));
        }

        public override bool IsEqual(GWHistoryEvent other)
        {
            var otherGW = other as GWGPSHistoryEvent;

            // Coordinates that differ by up to 0.001 still match, so 51.5000 and 51.5008 are
            // equal, while 51.5000 and 51.5020 are not.
            if ((otherGW == null) ||
                (!base.IsEqual(other)) ||
                (Math.Abs(this.lat - otherGW.lat) > _floatError ) ||
                (Math.Abs(this.lon - otherGW.lon) > _floatError ))
            {
                return false;
            }

            return true;
        }
    }

    [Serializable]
    public class GWTextHistoryEvent : GWHistoryEvent
    {
        public string text;
        public User toUser = new User();

        public GWTextHistoryEvent() 
        {
        }

        /// <summary>
        /// The target user and the text come after channel and zone in the argument list.
        /// </summary>
        public GWTextHistoryEvent(DateTime dt, User srcuser, ushort chan, ushort zone, 
            User toUser, string text) :
            base(dt, srcuser, chan, zone)
        {
            this.toUser = toUser;
            this.text = text;
        }


        /// <summary>
        /// Renders the target first, then the message, as "To &lt;user&gt; : hello".
        /// </summary>
        public override string GetDetails()
        {
            return "To " + this.toUser.ToString() + " : " + text;
        }

        public override bool IsEqual(GWHistoryEvent other)
        {
            var otherGW = other as GWTextHistoryEvent;

            // Text is compared by ordinary string equality, which is case-sensitive.
            if ((otherGW == null) ||
                (!base.IsEqual(other)) ||
                (this.text != otherGW.text))
            {
                return false;
            }

            if (this.toUser != otherGW.toUser)
            {
                if (this.toUser == null || !this.toUser.IsEqualTo(otherGW.toUser))
                {
                    return false;
                }
            }

            return true;
        }
    }

    [Serializable]
    public class GWUserStatusHistoryEvent : GWHistoryEvent
    {
        public bool available;

        public GWUserStatusHistoryEvent() 
        {
        }

        public GWUserStatusHistoryEvent(DateTime dt, User srcUser, ushort chan, ushort zone, bool available) :
            base(dt, srcUser, chan, zone)
        {
            this.available = available;
        }

        /// <summary>
        /// The available flag is not shown in the text; only IsEqual uses it.
        /// </summary>
        public override string GetDetails()
        {
            return "User Status";
        }

        public override bool IsEqual(GWHistoryEvent other)
        {
            var otherPS = other as GWUserStatusHistoryEvent;

            if ((otherPS == null ) ||
                (!base.IsEqual(other)) ||
                (this.available != otherPS.available))
            {
                return false;
            }

            return true;
        }
    }
}
