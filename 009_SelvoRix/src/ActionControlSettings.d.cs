using System;
using CustomSerializer;
using GMap.NET.WindowsForms;
using GMap.NET;

namespace SelvoRix
{
    /// <summary>
    /// This class represents a "normal" controller Action from an Actions recipe.  Most fields are
    /// hidden for simplicity; they depend on the value of Function.  The fields that are in the root
    /// of this class are "important" for most/any Function.
    /// </summary>
    [Serializable]
    public class ActionControlSettings
    {
        /// <summary>
        /// Used as the display text when the ActionControlSettings are bound into a ComboBox.</summary>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Builds an unnamed action with UID 0 that calls the given user on the gateways assigned
        /// to that user; the caller must set a unique UID.
        /// </summary>
        public static ActionControlSettings CreatePTTAction(UserFileSettings user)
        {
            /////// Create an action based on the user!

            ActionControlSettings acs = new ActionControlSettings();

            acs.Function = WizardControlFunction.AudioCall;
            // Waits for a free channel but does not keep sending after dekey, unlike the
            // parameterless defaults, which have the same values here.
            acs.AudioSettings.AudioOptions = new WizardAudioOptionsSettings(TransmitAfterDekey: false, waitForFreeChannel: true);
            acs.AudioSettings.Gateways = new WizardSelectGatewaySettings();
            acs.AudioSettings.Gateways.SelectedGatewayMode = WizardSelectGatewayMode.AssignedToUser;
            acs.AudioSettings.User = new WizardSelectUserSettings();
            acs.AudioSettings.User.SelectedUserMode = WizardSelectUserMode.StaticUser;
            // Stores a reference to the caller's user object, not a copy.
            acs.AudioSettings.User.StaticUser = user;

            return acs;
        }

        //// IMPORTANT FIELDS ////

        /// <summary>
        /// This value must be unique to each new Action added to a controller.
        /// Zero means "not valid".</summary>
        public uint UID = 0;

        public string Name = "";
        public WizardControlFunction Function = WizardControlFunction.None;

        /// <summary>
        /// This field is used only if the Function field is set to WizardControlFunction.AudioCall.</summary>
        public WizardAudioSettings AudioSettings = new WizardAudioSettings();

        /// <summary>
        /// This field is used only if the Function field is set to WizardControlFunction.TextMessage.</summary>
        public WizardTextSettings TextSettings = new WizardTextSettings();

        /// <summary>
        /// This field is used only if the Function field is set to WizardControlFunction.SendEmergency.</summary>
        public WizardEmergencySettings EmergencySettings = new WizardEmergencySettings();

        /// <summary>
        /// This field is used only if the Function field is set to WizardControlFunction.Telemetry.</summary>
        public WizardTelemetrySettings TelemetrySettings = new WizardTelemetrySettings();

        /// <summary>
        /// This field is used only if the Function field is set to WizardControlFunction.PButton.</summary>
        public WizardPButtonSettings PButtonSettings = new WizardPButtonSettings();
    }


    //////////// INDIVIDUAL SETTINGS CLASSES! /////////////////

    [Serializable]
    public class WizardAudioOptionsSettings
    {
        public bool TransmitAfterDekey = false;
        /// <summary>
        /// Waits for a free channel by default; both constructors keep this true unless told
        /// otherwise.
        /// </summary>
        public bool WaitForFreeChannel = true;

        public WizardAudioOptionsSettings()
        {
        }

        /// <summary>
        /// The parameter names are used as named arguments in CreatePTTAction, so renaming them
        /// breaks that call.
        /// </summary>
        public WizardAudioOptionsSettings(bool TransmitAfterDekey, bool waitForFreeChannel)
        {
            this.TransmitAfterDekey = TransmitAfterDekey;
            this.WaitForFreeChannel = waitForFreeChannel;
        }
    }

    [Serializable]
    public class WizardAudioBeforeVoiceSettings
    {
        public AudioBeforeVoiceEnum Function = AudioBeforeVoiceEnum.None;

        public AudioFileBeforeVoiceSettings audioFileSettings = new AudioFileBeforeVoiceSettings();
        public TonesBeforeVoiceSettings toneSettings = new TonesBeforeVoiceSettings();
    }

    [Serializable]
    public class AudioFileBeforeVoiceSettings
    {
        public string AudioFile = "";
    }

    [Serializable]
    public class TonesBeforeVoiceSettings
    {
        /// <summary>
        /// Two 0.2 s tones at 600 Hz and 400 Hz, played three times by default, so about 1.2 s
        /// before the voice.
        /// </summary>
        public ToneParams[] Tones = new ToneParams[]
        {
            new ToneParams(600, 0.2f, 1.0f),
            new ToneParams(400, 0.2f, 1.0f)
        };

        public int RepeatTones = 3;
    }

    [Serializable]
    public class ToneParams
    {
        public int Freq1 = 600;
        /// <summary>
        /// Zero means a single-frequency tone.
        /// </summary>
        public int Freq2 = 0;
        public float Volume = 1.0f;
        public float LenInSecs = 0.2f;

        /// <summary>
        /// Freq2 keeps its default of 0.
        /// </summary>
        public ToneParams(int freq, float lenInSecs, float volume)
        {
            this.Freq1 = freq;
            this.LenInSecs = lenInSecs;
            this.Volume = volume;
        }
    }

    [Serializable]
    public class WizardPButtonSettings
    {
        public WizardSelectGatewaySettings Gateway = new WizardSelectGatewaySettings();
        public PButton PButton = PButton.P1;
        public PButtonFunction Function = PButtonFunction.ShortPress;
    }

    [Serializable]
    public class WizardSelectGatewaySettings
    {
        public WizardSelectGatewayMode SelectedGatewayMode = WizardSelectGatewayMode.None;
        /// <summary>
        /// Only read when the mode picks a fixed list of gateways.
        /// </summary>
        public string[] StaticGatewayList = new string[]{};
    }

    [Serializable]
    public class WizardSelectUserSettings
    {
        public WizardSelectUserMode SelectedUserMode = WizardSelectUserMode.None;
        public UserFileSettings StaticUser = new UserFileSettings();
    }

    [Serializable]
    public class WizardTextOptionsSettings
    {
        public WizardTextFunctionEnum TextFunction = WizardTextFunctionEnum.None;
        public bool ConfirmBeforeSending = false;
        public string StaticText = "";
    }
}
