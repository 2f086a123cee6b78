/*
 * Holds the event-type constants and decodes a single uintvar event ID from a byte range,
 * recording how many bytes it took. An event ID can also carry an index packed in steps of 128,
 * which CalculateEventID builds and ParseEventIndexFrom recovers.
 */
using BradeTra.Payload;

namespace BradeTra.Payload
{
    public class EventID
    {
        public const uint ImmediateRequest = 0x01;
        
        public const uint PTT = 2;
        public const uint Turn = 3;
        public const uint Speeding = 4;
        public const uint IgnitionOn = 5;
        public const uint IgnitionOff = 6;
        public const uint RadioOn = 7;
        public const uint RadioOff = 8;
        public const uint Stopped = 9;
        public const uint Moving = 10;
        public const uint GPSFix = 11;
        public const uint GPSNoFix = 12;
        public const uint Distance = 13;
        public const uint VIO = 14;
        public const uint Periodic = 15;
        public const uint Waypoint = 16;
        public const uint Emergency = 17;
        public const uint Channel = 18;
        public const uint Tracking = 19;
        
        public uint TotalBytes { get; set; }

        public uint Value { get; set; }

        public static EventID Parse(byte[] bytes, uint offset, uint length)
        {
            EventID ret = new EventID();

            uint primaryParamValue = 0;

            uint actualOffset = offset;

            // As in UIntVar.Parse, offset is added to length to give the decoder its absolute limit.
            if(!SpriteParse.uintvar(ref primaryParamValue, bytes, offset + length, ref actualOffset)) throw new SpriteProtocolException("Failed to parse event id uintvar.");

            ret.Value = primaryParamValue;
            // TotalBytes is how far the cursor moved, so a caller can step past the event ID; a
            // failed decode throws instead of returning.
            ret.TotalBytes = actualOffset - offset;

            return ret;
        }

        public static uint CalculateEventID(uint eventID, uint eventIndex)
        {
            // Each index step adds 128: Periodic (15) at index 2 gives 15 + 2 * 128 = 271.
            return eventID + eventIndex * 128;
        }

        public static uint ParseEventIndexFrom(uint eventID)
        {
            // The cast truncates, so only the index comes back: 271 / 128 = 2.117 becomes 2, and
            // any ID below 128 gives 0.
            double val = (double) eventID / 128.0;                       

            return (uint) val;
        }
    }
}
