/*
 * Byte-sized enumeration of audio compression formats, with NONE as zero.
 */
using CustomSerializer;

namespace TurboVUi
{
    public enum AudioFormatCompression : byte
    {
        NONE,
        MSGSM610,
        GZIP,
        OpenGSM
    }
}
