/*
 * Two-value state for a file streamer: streaming or idle.
 */
using CustomSerializer;

namespace TurboVUi
{
    public enum FILESTREAMERSTATE
    {
        STREAMING,
        IDLE
    }
}
