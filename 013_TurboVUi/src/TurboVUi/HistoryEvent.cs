/*
 * Client-side history event types and a user comparer. HistoryEvent holds the fields every event
 * shares, and each subclass adds its own, filling itself from the matching GW event with
 * ObjectCloner.CopyFieldsByName. Subclasses override GetDetails for display text and IsEqual for a
 * field-by-field comparison that chains to the base check. Events sort by timestamp alone.
 */
using System;
using System.Collections.Generic;
using Shared;
using CustomSerializer;

namespace TurboVUi
{
    /// <summary>
    /// Puts groups before individual users, then orders by id within each kind. If either user is
    /// null, the pair counts as equal.
    /// </summary>
    public class UserIDComparer : Comparer<User>
    {
        public override int Compare(User u1, User u2)
        {
            if (u1 != null && u2 != null)
            {
                if (u1.isGroup == true && u2.isGroup == false)
                    return -1;
                else if (u1.isGroup == false && u2.isGroup == true)
                    return 1;
                else
                {
                    return u1.id.CompareTo(u2.id);
                }
            }
            else
            {
                return 0;
            }
        }
    }
    
    [Serializable()]
    public class HistoryEvent : IComparable<HistoryEvent>
    {
        public uint uid;

        public ulong gatewayMAC;

        public DateTime timestamp;

        public ushort chan;

        public ushort zone;

        /// <summary>
        /// Field initializers run before every constructor body, so user starts as a fresh User
        /// until a constructor or the field copy replaces it.
        /// </summary>
        public User user = new User();

        public HistoryEvent() { }
        public HistoryEvent(DateTime dt, User user, ushort chan, ushort zone)
        {
            this.timestamp = dt;
            this.user = user;
            this.chan = chan;
            this.zone = zone;
        }

        public HistoryEvent(GWHistoryEvent e)
        {
            ObjectCloner.CopyFieldsByName(e, this);
        }

        public virtual void OnRemove()
        {

        }

        public virtual string GetDetails()
        {
            return "";
        }

        /// <summary>
        /// Orders by timestamp only, so events at the same instant compare equal. obj must be
        /// non-null.
        /// </summary>
        public int CompareTo(HistoryEvent obj)
        {
            return this.timestamp.CompareTo(obj.timestamp);
        }

        /// <summary>
        /// gatewayMAC is not compared. user matches when both references are the same, including
        /// both null, or when this user is non-null and IsEqualTo accepts the other.
        /// </summary>
        public virtual bool IsEqual(HistoryEvent other)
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

    [Serializable()]
    public class AudioHistoryEvent : HistoryEvent
    {
        public AudioID audio_id = new AudioID();

        public AUDIOEVENT_DIR audio_dir;

        public int toGroup;

        public TimeSpan event_elaps = new TimeSpan();

        public User toUser = new User();

        public AudioHistoryEvent(GWAudioHistoryEvent e)
        {
            ObjectCloner.CopyFieldsByName(e, this);
        }

        public override void OnRemove()
        {
        }

        /// <summary>
        /// Transmit directions name toUser as the target. RX_GROUP names toUser as the source and
        /// adds the group only when toGroup is non-zero. RX_PRIVATE names user instead. Any other
        /// direction leaves the text empty.
        /// </summary>
        public override string GetDetails()
        {
            string dir = "";
            if (this.audio_dir == AUDIOEVENT_DIR.TX_PRIVATE)
                dir = "TX Private Call to (" + this.toUser.ToString() + ")";
            else if (this.audio_dir == AUDIOEVENT_DIR.TX_GROUP)
                dir = "TX Group Call to (" + this.toUser.ToString() + ")";
            else if (this.audio_dir == AUDIOEVENT_DIR.RX_GROUP && this.toGroup != 0)
                dir = "RX Group Call from (" + this.toUser.ToString() + ") on group (" + this.toGroup.ToString() + ")";
            else if (this.audio_dir == AUDIOEVENT_DIR.RX_GROUP && this.toGroup == 0)
                dir = "RX Group Call from (" + this.toUser.ToString() + ")";
            else if (this.audio_dir == AUDIOEVENT_DIR.RX_PRIVATE)
                dir = "RX Private Call from (" + this.user.ToString() + ")";
            else if (this.audio_dir == AUDIOEVENT_DIR.INTERCOM)
                dir = "Intercom";
            else if (this.audio_dir == AUDIOEVENT_DIR.RX_MONITOR)
                dir = "Monitor";
            TimeSpan elaps = this.event_elaps;
            // A positive duration is appended, rounded to one decimal, e.g. 12.34 seconds adds "
            // (12.3s)". Zero or negative durations add nothing.
            if( elaps.TotalSeconds > 0 )
                return dir + "   (" + Math.Round(elaps.TotalSeconds, 1).ToString() + "s)";
            else
                return dir;
        }

        /// <summary>
        /// Beyond the base fields, compares duration, direction, group, toUser and audio_id. The
        /// last two match by reference or through IsEqualTo.
        /// </summary>
        public override bool IsEqual(HistoryEvent other)
        {
            AudioHistoryEvent o = other as AudioHistoryEvent;
            if (o == null || 
                !base.IsEqual(other) || 
                this.event_elaps != o.event_elaps ||
                this.audio_dir != o.audio_dir ||
                this.toGroup != o.toGroup)
                return false;

            if (this.toUser != o.toUser)
            {
                if (this.toUser == null || !(this.toUser.IsEqualTo(o.toUser))) return false;
            }

            if (this.audio_id != o.audio_id)
            {
                if (this.audio_id == null || !(this.audio_id.IsEqualTo(o.audio_id))) return false;
            }

            return true;
        }
    }

    [Serializable()]
    public class CallAlertHistoryEvent : HistoryEvent
    {
        public User toUser = new User();

        public CallAlertHistoryEvent(GWCallAlertHistoryEvent e)
        {
            ObjectCloner.CopyFieldsByName(e, this);
        }

        public override string GetDetails()
        {
            return "Call Alert";
        }

        public override bool IsEqual(HistoryEvent other)
        {
            CallAlertHistoryEvent o = other as CallAlertHistoryEvent;
            if (o == null || !base.IsEqual(other)) return false;
            if (this.toUser != o.toUser)
            {
                if (this.toUser == null || !(this.toUser.IsEqualTo(o.toUser))) return false;
            }

            return true;
        }
    }

    [Serializable()]
    public class EmergencyHistoryEvent : HistoryEvent
    {
        public EmergencyHistoryEvent(GWEmergencyHistoryEvent e)
        {
            ObjectCloner.CopyFieldsByName(e, this);
        }

        public override string GetDetails()
        {
            return "Emergency";
        }

        public override bool IsEqual(HistoryEvent other)
        {
            EmergencyHistoryEvent o = other as EmergencyHistoryEvent;
            if (o == null || !base.IsEqual(other)) return false;
            return true;
        }
    }

    [Serializable()]
    public class TextHistoryEvent : HistoryEvent
    {
        public User toUser = new User();

        public string text;

        public TextHistoryEvent(GWTextHistoryEvent e)
        {
            ObjectCloner.CopyFieldsByName(e, this);
        }

        public override string GetDetails()
        {
            // A null toUser would make the ToString call throw.
            return "To " + this.toUser.ToString() + " : " + this.text;
        }

         public override bool IsEqual(HistoryEvent other)
        {
            TextHistoryEvent o = other as TextHistoryEvent;
            // Text is compared by value, and two null texts match.
            if (o == null || !base.IsEqual(other) || this.text != o.text) return false;
            if (this.toUser != o.toUser)
            {
                if (this.toUser == null || !(this.toUser.IsEqualTo(o.toUser))) return false;
            }

            return true;
        }
    }
}
