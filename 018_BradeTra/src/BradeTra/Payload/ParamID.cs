/*
 * Identifies a configuration parameter by a primary and a secondary number, and decodes the pair
 * from two consecutive uintvars. Parse checks that primaries 0, 2 and 3 have a secondary of 0 and
 * accepts any other primary. The returned ParamID's TotalBytes lets the caller find the parameter
 * value that follows the key.
 */
using mototrbo_lib;
using BradeTra.Payload;

namespace BradeTra.Payload
{
    public class ParamID
    {
        public const uint BundleTimer = 1;
        public const uint ConfigVersion = 2;
        public const uint ConfigurationUpdateCount = 3;
        public const uint EventEnabled = 11;
        public const uint PeriodicTimeInterval = 31;
        public const uint TrackingTimeInterval = 40;
        public const uint TrackingLength = 41;
        public const uint WaypointCircle = 33;
        public const uint WaypointHisteresis = 34;
        public const uint WaypointFlags = 35;

        public uint PrimaryID { get; private set; }

        public uint SecondaryID { get; private set; }

        /// <summary>
        /// Bytes the two encoded IDs took; only Parse sets it, and the constructor leaves it 0.
        /// </summary>
        public uint TotalBytes { get; set; }


        public ParamID(uint primaryID, uint secondaryID)
        {
            PrimaryID = primaryID;
            SecondaryID = secondaryID;
        }

        public static ParamID Parse(byte[] bytes, uint offset, uint length)
        {
            UIntVar primary = UIntVar.Parse(bytes, offset, length);
            // The secondary uintvar starts right after the primary, at offset plus the bytes the
            // primary consumed.
            UIntVar secondary = UIntVar.Parse(bytes, offset + primary.TotalLength, length);

            uint primaryValue = primary.Value;
            uint secondaryValue = secondary.Value;

            ParamID ret = null;

            // Cases 0, 2 and 3 throw SpriteProtocolException when the secondary is nonzero. Cases
            // 1, 11 and 31 build the result here, and the empty cases leave ret null.
            switch (primaryValue)
            {
                case (0):
                    if (secondaryValue != 0) throw new SpriteProtocolException("Expected secondary ID of 0 for 0 primary.");
                    ret = new ParamID(primaryValue, secondaryValue);
                    break;
                case (1):
                    ret = new ParamID(primaryValue, secondaryValue);
                    break;
                case (2):
                    if (secondaryValue != 0) throw new SpriteProtocolException("Expected secondary ID of 0 for ConfigVersion.");

                    ret = new ParamID(primaryValue, secondaryValue);
                    break;
                case (3):
                    if (secondaryValue != 0) throw new SpriteProtocolException("Expected secondary ID of 0 ConfigurationUpdateCount.");
                    ret = new ParamID(primaryValue, secondaryValue);
                    break;
                case (11):
                    ret = new ParamID(primaryValue, secondaryValue);
                    break;
                case (31):
                    ret = new ParamID(primaryValue, secondaryValue);
                    break;
                case (40):
                    break;
                case (41):
                    break;
                case (33):
                    break;
                case (34):
                    break;
                case (35):
                    break;
                case (32):
                    break;
                case (36):
                    break;
                case (37):
                    break;
                case (38):
                    break;
                case (39):
                    break;
            }

            // An empty case or an unlisted primary still produces a ParamID, so Parse never
            // returns null.
            if(ret == null) ret = new ParamID(primaryValue, secondaryValue);

            // If each ID took one byte, TotalBytes is 2 and the parameter value starts at offset +
            // 2.
            ret.TotalBytes = primary.TotalLength + secondary.TotalLength;

            return ret;
        }
    }
}
