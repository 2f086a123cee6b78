using System;
using CustomSerializer;
using GMap.NET.WindowsForms;
using GMap.NET;

namespace SelvoRix
{
    /// <summary>
    /// This class holds values used to create and run an Action that activates an Audio communication.</summary>
    [Serializable]
    public class WizardAudioSettings
    {
        /// <summary>
        /// Every group of settings is created up front, so an audio action never holds null
        /// sub-settings.
        /// </summary>
        public WizardAudioOptionsSettings AudioOptions = new WizardAudioOptionsSettings();
        public WizardAudioBeforeVoiceSettings ToneBeforeVoice = new WizardAudioBeforeVoiceSettings();
        public WizardSelectGatewaySettings Gateways = new WizardSelectGatewaySettings();
        public WizardSelectUserSettings User = new WizardSelectUserSettings();
    }
}
