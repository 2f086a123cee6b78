/*
 * GWHistoryEventV2 subclasses for call alert, emergency, GPS and text events. Three are built from
 * the matching older GW event through the base constructor plus their own fields, and the GPS one
 * from explicit values. Each gives a one-line description through GetDetails. Each IsEqual first
 * requires the same subclass and a passing base comparison, then checks the subclass's own fields.
 */
using System;
using Shared;
using DBManagerLib;
using CustomSerializer;

namespace TurboVUi
{
    [Serializable()]
    public class GWCallAlertHistoryEventV2 : GWHistoryEventV2
    {
        public User toUser;

        public GWCallAlertHistoryEventV2() { }
        public GWCallAlertHistoryEventV2(GWCallAlertHistoryEvent h)
            : base(h)
        {
            toUser = h.toUser;
        }

        public override string GetDetails()
        {
            return "Call Alert";
        }

        public override bool IsEqual(GWHistoryEventV2 other)
        {
            GWCallAlertHistoryEventV2 o = other as GWCallAlertHistoryEventV2;
            if (o == null || !base.IsEqual(other)) return false;
            // Identical references pass, including both null. Otherwise this side must be non-null
            // and IsEqualTo decides.
            if (this.toUser != o.toUser)
            {
                if (this.toUser == null || !(this.toUser.IsEqualTo(o.toUser))) return false;
            }

            return true;
        }
    }

    [Serializable()]
    public class GWEmergencyHistoryEventV2 : GWHistoryEventV2
    {
        public GWEmergencyHistoryEventV2() { }
        public GWEmergencyHistoryEventV2(GWEmergencyHistoryEvent h)
            : base(h)
        {
        }

        public override string GetDetails()
        {
            return "Emergency";
        }

        public override bool IsEqual(GWHistoryEventV2 other)
        {
            GWEmergencyHistoryEventV2 o = other as GWEmergencyHistoryEventV2;
            if (o == null || !base.IsEqual(other)) return false;
            return true;
        }
    }

    [Serializable()]
    public class GWGPSHistoryEventV2 : GWHistoryEventV2
    {
        /// <summary>
        /// Tolerance for comparing lat and lon, e.g. 45.1234 and 45.1240 differ by 0.0006 and count
        /// as equal.
        /// </summary>
        public const float _floatError = 0.001f;
        
        public float lat, lon, speed;
        /// <summary>
        /// The constructor leaves altitude at -1 unless it is assigned afterwards.
        /// </summary>
        public float altitude = -1;

        public GWGPSHistoryEventV2() { }
        public GWGPSHistoryEventV2(DateTime dt, User srcUser, ushort chan, ushort zone,
            float lat, float lon, float speed) : base(dt, srcUser, chan, zone)
        {
            this.lat = lat;
            this.lon = lon;
            this.speed = speed;
        }

        public override string GetDetails()
        {
            // The floats use their default formatting in the current culture.
            return String.Format("GPS lat:{0} lon:{1}", lat, lon);
        }

        /// <summary>
        /// Beyond the base check, only lat and lon are compared, within tolerance; speed and
        /// altitude do not affect the result.
        /// </summary>
        public override bool IsEqual(GWHistoryEventV2 other)
        {
            GWGPSHistoryEventV2 o = other as GWGPSHistoryEventV2;
            if (o == null || !base.IsEqual(other)
                || (Math.Abs(this.lat - o.lat) > _floatError) 
                || (Math.Abs(this.lon - o.lon) > _floatError)) return false;
            return true;
        }
    }

    [Serializable()]
    public class GWTextHistoryEventV2 : GWHistoryEventV2
    {
        public User toUser;

        [Queryable]
        public string text;

        public GWTextHistoryEventV2() { }
        public GWTextHistoryEventV2(GWTextHistoryEvent h)
            : base(h)
        {
            toUser = h.toUser;
            text = h.text;
        }

        public override string GetDetails()
        {
            // toUser must be non-null here, or the ToString call throws.
            return "To " + toUser.ToString() + " : " + text;
        }

        public override bool IsEqual(GWHistoryEventV2 other)
        {
            GWTextHistoryEventV2 o = other as GWTextHistoryEventV2;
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
