using TurboVUi;
using DBManagerLib;
using GPSHandler;

namespace SelvoRix
{
    public delegate void OnAnyVolumeChangedDel();
    public delegate void OnSharedPropertiesChangedDel();
    public delegate void OnBeforeTransmitDel();
    public delegate void OnEndTransmitDel();
    /// <summary>
    /// Set transmit false to end a direct transmit (asked every 500 ms).
    /// </summary>
    public delegate void TransmitCheckCallbackDel(out bool transmit);
    public delegate void OnRadioConnectionChangeDel();
    public delegate void OnSelectedChannelsChangedDel();
    public delegate void OnSelectedUserChangedDel(User user, SharedClientProperties assignedChannel);
    /// <summary>
    /// A fence condition was met; dbobject is its GeoFenceConditionHistoryEvent in the archive, or
    /// null when no archive is kept.
    /// </summary>
    public delegate void OnFenceConditionMetDel(FenceConditionState state, DBObject dbobject);

    public enum RadioTransmitMode
    {
        Direct,
        Buffered
    }

    public enum ALERT_TYPE
    {
        EMERGENCY,
        CALL_ALERT
    }

    /// <summary>
    /// Which of a gateway's addresses a ClientHolder connects to: Auto starts on the primary, falls
    /// back to the secondary and returns to the primary when it answers again.
    /// </summary>
    public enum ConnectionPriSecEnum
    {
        Auto,
        Primary,
        Secondary
    }

    /// <summary>
    /// The ids of the streams this console sends, one counter for all gateways.
    /// </summary>
    public static class AudioStreamCounter
    {
        private static int counter = 0;

        public static ushort GetUniqueAudioStreamId()
        {
            return (ushort)System.Threading.Interlocked.Increment(ref counter);
        }
    }
}
