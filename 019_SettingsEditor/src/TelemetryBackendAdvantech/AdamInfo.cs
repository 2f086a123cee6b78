/*
 * Maps ADAM-6000 model types to their I/O channel counts and parses a stored type name.
 * AdvantechUtil lists every value of Adam6000Type and finds the one whose name equals a given
 * string. When no name matches, it gives the enum's default value, None. AdamInfo fills its four
 * counts whenever AdamType is set, the constructor included, so the counts always match the
 * current type.
 */
using System;
using System.Linq;
using Advantech.Adam;

namespace TelemetryBackendAdvantech
{
    public static class AdvantechUtil
    {
        public static Adam6000Type[] SupportedModuleTypes
        {
            // The list includes None, so getModuleTypeFrom("None") gives None, just as an unknown
            // name does.
            get { return (Adam6000Type[])Enum.GetValues(typeof(Adam6000Type)); }
        }

        /// <summary>
        /// The type named by a stored string (the enum's name); None for an empty or unknown one.
        /// </summary>
        public static Adam6000Type getModuleTypeFrom(string name)
        {
            // The match is exact and case-sensitive: "Adam6050" gives Adam6050, while "adam6050"
            // or null gives None.
            return SupportedModuleTypes.FirstOrDefault(t => t.ToString() == name);
        }
    }

    /// <summary>
    /// The I/O counts of an ADAM-6000 model (from the module data sheets).
    /// </summary>
    public class AdamInfo
    {
        /// <summary>
        /// A new AdamInfo has type None and all four counts at zero.
        /// </summary>
        public AdamInfo() : this(Adam6000Type.None) { }

        public AdamInfo(Adam6000Type type)
        {
            AdamType = type;
        }

        private Adam6000Type type;
        public Adam6000Type AdamType
        {
            get { return type; }
            set
            {
                type = value;
                // The array is read by index in this order below.
                int[] counts; // analog in, analog out, digital in, digital out
                switch (value)
                {
                    case Adam6000Type.Adam6015: counts = new[] { 7, 0, 0, 0 }; break;
                    case Adam6000Type.Adam6017: counts = new[] { 8, 0, 0, 2 }; break;
                    case Adam6000Type.Adam6018: counts = new[] { 8, 0, 0, 8 }; break;
                    // Adam6024 is the one model with all four kinds: 6 analog in, 2 analog out, 2
                    // digital in and 2 digital out.
                    case Adam6000Type.Adam6024: counts = new[] { 6, 2, 2, 2 }; break;
                    case Adam6000Type.Adam6050: counts = new[] { 0, 0, 12, 6 }; break;
                    case Adam6000Type.Adam6051: counts = new[] { 0, 0, 12, 2 }; break;
                    case Adam6000Type.Adam6052: counts = new[] { 0, 0, 8, 8 }; break;
                    case Adam6000Type.Adam6055: counts = new[] { 0, 0, 18, 0 }; break;
                    case Adam6000Type.Adam6060: counts = new[] { 0, 0, 6, 6 }; break;
                    case Adam6000Type.Adam6066: counts = new[] { 0, 0, 6, 6 }; break;
                    // None, and any type not listed here, gets all four counts at zero.
                    default: counts = new[] { 0, 0, 0, 0 }; break;
                }
                AnalogInTotal = counts[0];
                AnalogOutTotal = counts[1];
                DigitalInTotal = counts[2];
                DigitalOutTotal = counts[3];
            }
        }

        public int AnalogInTotal { get; private set; }
        public int AnalogOutTotal { get; private set; }
        public int DigitalInTotal { get; private set; }
        public int DigitalOutTotal { get; private set; }

        public bool HasDigitalPins
        {
            // Adam6015 gives 0 + 0, so false; Adam6017 gives 0 + 2, so true.
            get { return DigitalInTotal + DigitalOutTotal > 0; }
        }
    }
}
