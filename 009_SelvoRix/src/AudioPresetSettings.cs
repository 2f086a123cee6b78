/*
 * Holds audio settings: a set of named device presets, the index of the last chosen preset,
 * per-path volumes, mute and cross-mute options, intercom routing choices and the audio
 * compression format. AudioFileSettings takes a file path and hands it to FileSettingsSerializer.
 * AudioPresetSettings uses the parameterless base constructor, and its objects are held as entries
 * of the AudioPresets array.
 */
using CustomSerializer;

namespace SelvoRix {
    public class AudioFileSettings : FileSettingsSerializer {
        /// <summary>
        /// Starts as an empty array rather than null, so code can read Length or loop over the
        /// presets before anything is loaded.
        /// </summary>
        public AudioPresetSettings[] AudioPresets = new AudioPresetSettings[] { };
        /// <summary>
        /// The last selected preset.
        /// </summary>
        public int LastSelectedPreset = 0;

        public float SoundsVolume = 0.5f;
        public float SelectVolume = 1f;
        public float UnselectVolume = 0.7f;
        public float IntercomVolume = 0.7f;
        public float MicVolume = 1f;

        public bool MuteWhenTx = false;
        public bool MuteDispatchRadios = true;
        public bool EnablePCCrossMute = false;
        public byte CrossMuteID = 1;

        public bool IntercomUsesSelUnselDevice = false;
        public bool IntercomUsesSelUnselVolume = false;
        public bool IntercomUsesRadioTalkgroupVolume = false;

        public TurboVUi.AudioFormatCompression AudioQuality = TurboVUi.AudioFormatCompression.MSGSM610;
        public AudioFileSettings(string path)
            : base(path) {

        }
    }
    
    public class AudioPresetSettings : FileSettingsSerializer{
        public string Name = "";

        public string InputDevice = "Microsoft Sound Mapper";
        public string OutputSelectDevice = "Microsoft Sound Mapper";
        public string OutputSelectSpeaker = "Both";
        public string OutputUnselectDevice = "Microsoft Sound Mapper";
        public string OutputUnselectSpeaker = "Both";
        public string OutputIntercomDevice = "Microsoft Sound Mapper";
        public string OutputIntercomSpeaker = "Both";

        public AudioPresetSettings()
            : base() { 
            
        }

        /// <summary>
        /// Copies all eight string fields, Name included, so the new preset starts identical to the
        /// source and can then be renamed or edited on its own; a null copy throws
        /// NullReferenceException.
        /// </summary>
        public AudioPresetSettings(AudioPresetSettings copy)
            : base() {
                this.Name = copy.Name;
                this.InputDevice = copy.InputDevice;
                this.OutputSelectDevice = copy.OutputSelectDevice;
                this.OutputSelectSpeaker = copy.OutputSelectSpeaker;
                this.OutputUnselectDevice = copy.OutputUnselectDevice;
                this.OutputUnselectSpeaker = copy.OutputUnselectSpeaker;
                this.OutputIntercomDevice = copy.OutputIntercomDevice;
                this.OutputIntercomSpeaker = copy.OutputIntercomSpeaker;
        }
    }
}
