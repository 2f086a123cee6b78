/*
 * Call state values: none, transmitting, receiving, and a hang state after each.
 */
using CustomSerializer;

namespace TurboVUi
{
    public enum CALL_DIRECTION
    {
        NONE,
        TX,
        RX,
        TX_HANG,
        RX_HANG
    }
}
