using System;
using System.Collections.Generic;
using DSPUtility;
using Shared.GlobalAudioSettings;
using SlimDX.Multimedia;

namespace SelvoRix
{
    /// <summary>
    /// Makes the audio an AudioAction sends before the voice, in AudioSettings' PCM format: none,
    /// the settings' tones, or a WAV file's data. A class, not an interface, for the static Create.
    /// </summary>
    public abstract class IAudioBeforeVoiceGenerator
    {
        public static IAudioBeforeVoiceGenerator Create(WizardAudioBeforeVoiceSettings settings)
        {
            switch (settings.Function)
            {
                case AudioBeforeVoiceEnum.FromFile:
                    return new FileBeforeVoiceGenerator(settings.audioFileSettings.AudioFile);
                case AudioBeforeVoiceEnum.FromToneParams:
                    return new TonesBeforeVoiceGenerator(settings.toneSettings);
                default:
                    return new NoAudioBeforeVoiceGenerator();
            }
        }

        /// <summary>
        /// The PCM data, or null for none.
        /// </summary>
        public abstract byte[] CreateAudioData();
    }

    internal class NoAudioBeforeVoiceGenerator : IAudioBeforeVoiceGenerator
    {
        public override byte[] CreateAudioData()
        {
            return null;
        }
    }

    /// <summary>
    /// The tones in order, RepeatTones times; a tone with a second frequency mixes the two at half
    /// volume each.
    /// </summary>
    internal class TonesBeforeVoiceGenerator : IAudioBeforeVoiceGenerator
    {
        private readonly TonesBeforeVoiceSettings settings;

        public TonesBeforeVoiceGenerator(TonesBeforeVoiceSettings settings)
        {
            this.settings = settings;
        }

        public override byte[] CreateAudioData()
        {
            List<float> audio = new List<float>();
            for (int repeat = 0; repeat < settings.RepeatTones; repeat++)
            {
                foreach (ToneParams tone in settings.Tones)
                {
                    float volume = tone.Freq2 > 0 ? tone.Volume / 2 : tone.Volume;
                    float[] wave = new WaveGenerator().Create(tone.Freq1, volume, AudioSettings.SamplesPerSecond, tone.LenInSecs);
                    if (tone.Freq2 > 0)
                    {
                        float[] second = new WaveGenerator().Create(tone.Freq2, volume, AudioSettings.SamplesPerSecond, tone.LenInSecs);
                        for (int i = 0; i < wave.Length; i++) wave[i] += second[i];
                    }
                    audio.AddRange(wave);
                }
            }
            return AudioUtil.NormToRaw(audio.ToArray(), AudioSettings.BitsPerSample);
        }
    }

    /// <summary>
    /// The data of a PCM WAV file, which must be in AudioSettings' format.
    /// </summary>
    public class FileBeforeVoiceGenerator : IAudioBeforeVoiceGenerator
    {
        private readonly string path;

        public FileBeforeVoiceGenerator(string path)
        {
            this.path = path;
        }

        public override byte[] CreateAudioData()
        {
            using (WaveStream ws = new WaveStream(path))
            {
                WaveFormat format = ws.Format;
                if (format.FormatTag != WaveFormatTag.Pcm || format.SamplesPerSecond != AudioSettings.SamplesPerSecond ||
                    format.BitsPerSample != AudioSettings.BitsPerSample || format.Channels != 1)
                    throw new Exception("Audio before voice must be " + AudioSettings.SamplesPerSecond + " Hz " + AudioSettings.BitsPerSample + "-bit mono PCM: " + path);

                byte[] data = new byte[ws.Length];
                ws.Read(data, 0, data.Length);
                return data;
            }
        }
    }
}
