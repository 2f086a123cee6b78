/*
 * Byte-sized geofence trigger kinds with explicit values 0 to 4.
 */
namespace TurboVUi
{
    public enum GeoFenceConditionType : byte
    {
        SPEEDING = 0,
        CONGESTION = 1,
        ENTER = 2,
        EXIT = 3,
        STOP = 4
    };
} // namespace
