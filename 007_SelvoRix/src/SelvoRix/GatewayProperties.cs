/*
 * Holds three boolean switches for audio recording, playback and texts, all true by default.
 */
using TurboVUi;

namespace SelvoRix
{
    public class GatewayProperties
    {
        public bool RecordAudio = true;
        public bool PlayAudio = true;
        public bool AllowTexts = true; 
    }
}
