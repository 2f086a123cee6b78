/*
 * Decodes one configuration parameter from a byte range. ParamID.Parse reads the two-part key,
 * then the primary ID decides how the following value is read and which subclass holds it.
 * Primaries 1, 2, 3 and 31 read a uintvar into ParamPairInt, primary 11 reads one raw byte into
 * ParamPairBool, and primary 0 becomes a bare ParameterPair. TotalBytes on the result covers key
 * and value, so a caller can step to the next pair.
 */
using mototrbo_lib;

namespace BradeTra.Payload
{
    public class ParameterPair
    {
        /*
         * 2 - configuration version tag 
         * 3 - configuration update count 
         * 11 – event enable/disable 
         * 31 – periodic event time interval 
         * 33 – waypoint circle radius 
         * 34 – waypoint hysteresis 
         * 35 – waypoint flags 
         * 40 – tracking event time interval 
         * 41 – tracking event length in seconds
         */
        private ParamID primaryParam;

        public ParamID ParameterID {
            get { 
                return primaryParam;
            }
            set {
                primaryParam = value;
            }
        }

        public uint TotalBytes { get; set; }

        public static ParameterPair Parse(byte[] bytes, uint offset, uint length)
        {
            ParamID primaryParam = ParamID.Parse(bytes, offset, length);

            ParameterPair parsedValue = null;
            switch(primaryParam.PrimaryID)
            {
                case (0):
                    parsedValue = new ParameterPair(primaryParam);
                    // Primary 0 carries no value, and TotalBytes is fixed at 2 instead of being
                    // taken from the key's parsed length.
                    parsedValue.TotalBytes = 2;
                    break;
                case (1):
                    // Each value starts right after the key, at offset + primaryParam.TotalBytes.
                    // The pair's TotalBytes adds the value's encoded length to the key's.
                    UIntVar id1Val = UIntVar.Parse(bytes, offset + primaryParam.TotalBytes, length);
                    parsedValue = new ParamPairInt(primaryParam, id1Val.Value);
                    parsedValue.TotalBytes = primaryParam.TotalBytes + id1Val.TotalLength;
                    break;
                case(2):
                    UIntVar tag = UIntVar.Parse(bytes, offset + primaryParam.TotalBytes, length);
                    parsedValue = new ParamPairInt(primaryParam, tag.Value);
                    parsedValue.TotalBytes = primaryParam.TotalBytes + tag.TotalLength;
                    break;
                case (3):
                    UIntVar updateCount = UIntVar.Parse(bytes, offset + primaryParam.TotalBytes, length);
                    parsedValue = new ParamPairInt(primaryParam, updateCount.Value);
                    parsedValue.TotalBytes = primaryParam.TotalBytes + updateCount.TotalLength;
                    break;
                case (11):
                    // A new ParamID with the same IDs and TotalBytes replaces the one from
                    // ParamID.Parse, so the pair holds its own instance.
                    primaryParam = new ParamID(primaryParam.PrimaryID,  primaryParam.SecondaryID) { TotalBytes = primaryParam.TotalBytes };
                    // The flag is one raw byte, not a uintvar: any nonzero byte is true, and the
                    // pair spans the key plus 1 byte.
                    bool value = bytes[offset + primaryParam.TotalBytes] != 0;
                    parsedValue = new ParamPairBool(primaryParam, value);
                    parsedValue.TotalBytes = primaryParam.TotalBytes + 1;
                    break;
                case (31):
                    UIntVar periodicTimeInterval = UIntVar.Parse(bytes, offset + primaryParam.TotalBytes, length);
                    parsedValue = new ParamPairInt(primaryParam, periodicTimeInterval.Value);
                    parsedValue.TotalBytes = primaryParam.TotalBytes + periodicTimeInterval.TotalLength;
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
            }

            // This is null for primaries 32 to 41 and for any primary not listed, so callers must
            // check before using the result.
            return parsedValue;
        }


        public ParameterPair(ParamID paramID)
        {
            ParameterID = paramID;
        }
    }
}
