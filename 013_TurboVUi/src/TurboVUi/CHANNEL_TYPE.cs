/*
 * Byte-sized channel kind with explicit values 0 unknown, 1 digital, 2 analog.
 */
using CustomSerializer;

namespace TurboVUi
{
    public enum CHANNEL_TYPE : byte
    {
        UKNOWN = 0,
        DIGITAL = 1,
        ANALOG = 2
    }
}
