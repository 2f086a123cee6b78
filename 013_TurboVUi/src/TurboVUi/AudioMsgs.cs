/*
 * Enumerations for the direction of an audio event, where transmitted audio goes, and the kind of
 * audio stream; only the event direction is marked serializable.
 */
using System;
using CustomSerializer;

namespace TurboVUi
{
    [Serializable]
    public enum AUDIOEVENT_DIR
    {
        TX_GROUP,
        TX_PRIVATE,
        RX_GROUP,
        RX_PRIVATE,
        RX_MONITOR,
        INTERCOM
    }

    public enum AUDIO_DIRECTION
    {
        TRANSMIT_RADIO_DEFAULT,
        TRANSMIT_RADIO_TO,
        INTERCOM
    }

    public enum AudioStreamType
    {
        RX,
        TX,
        INTERCOM,
        MONITOR,
        REMOTE_MONITOR,
        EMERGENCY
    }
}
