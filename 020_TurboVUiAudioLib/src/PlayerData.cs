/*
 * Mutable per-player record of public fields with starting defaults: playback and enable flags, an
 * optional WAV writer and format, byte totals, a priority, a stopwatch, the last packet number,
 * per-channel volume, device, radio and cross-mute ids, an intercom flag, a PCM-to-GSM converter
 * and a free-form property dictionary.
 */
using System.Collections.Generic;
using System.Diagnostics;

using NAudio.Wave;
using AudioCodecManager;
using SlimDirectSoundAudio;
using TurboVUi;

namespace TurboVUiAudioLib
{
    public class PlayerData
    {
        public bool playAudio = false;

        public bool enabled = false;

        public WaveFileWriter audioFile;
        public PCMAudioFormat audioFormat;

        public long totalBytes = 0;
        public int priority = 5;
        public Stopwatch lastSeenData = new Stopwatch();
        public int lastDataPacket = -1;
        public object obj;

        public float leftVol = 1.0f; // 1.0 is 100%
        public float rightVol = 1.0f;

        public DeviceInfo playDeviceId = new DeviceInfo();

        public uint fromRadioId = 0;        
        public uint pcCrossMuteId = 0; // The id of the cross mute pc..

        public bool isIntercom = false;

        public AudioCodecManager.ACMConvertStream PcmToGsmStream;

        /// <summary>
        /// Holds extra named values; keys are case-sensitive because the dictionary is created with
        /// the default comparer.
        /// </summary>
        public Dictionary<string, object> properties = new Dictionary<string, object>();
    }
}
