/*
 * Byte-sized states of a text message send, starting at 1 with failure reasons 6 to 9; no member
 * is zero.
 */
namespace TurboVUi
{
    public enum GwTMSSStatus : byte
    {
        Scheduled = 1,
        Pending = 2,
        Sending = 3,
        WaitingForAck = 4,
        SentAndGotAck = 5,
        FailedQeueFull = 6,
        FailedRadioBusy = 7,
        FailedRadioDisconnected = 8,
        FailedUnacknowledged = 9
    }
}
