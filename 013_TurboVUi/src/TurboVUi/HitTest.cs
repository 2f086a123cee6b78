/*
 * Enumerations for GPS reporting mode and the inside or outside hit-test rule.
 */
using CustomSerializer;

namespace TurboVUi
{
    public enum GPS_MODE
    {
        AUTO,
        MANUAL,
        ARS_TRIGGERED
    }

    public enum HitTestProcedure : byte
    {
        INSIDE,
        OUTSIDE
    }
} // namespace
