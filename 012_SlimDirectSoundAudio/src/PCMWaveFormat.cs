/*
 * Builds a PCM WaveFormat from sample rate, bit depth and channel count, and derives the remaining
 * fields.
 */
using SlimDX.Multimedia;

namespace SlimDirectSoundAudio
{
    public class PCMWaveFormat : WaveFormat
    {
        public PCMWaveFormat(int samplesPerSecond, short bitsPerSample, short channels)
            : base()
        {
            this.FormatTag = WaveFormatTag.Pcm;
            this.SamplesPerSecond = samplesPerSecond;
            this.BitsPerSample = bitsPerSample;
            this.Channels = channels;
            // For example, 16 bits with 2 channels gives 4 bytes per frame, and at 44100 Hz that
            // is 176400 bytes per second.
            this.BlockAlignment = (short)(BitsPerSample * Channels / 8);
            this.AverageBytesPerSecond = BlockAlignment * SamplesPerSecond;
        }
    }
}
