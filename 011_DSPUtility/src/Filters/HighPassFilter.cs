using System;

namespace DSPUtility.Filters
{
    /// <summary>
    /// Simple high pass filter. Does not have a sharp falloff, but is useful
    /// and effective for removing DC Offset.
    /// </summary>
    public class HighPassFilter : IAudioFilter
    {
        /// <summary>
        /// Decay factor
        /// </summary>
        float K = 0.0f;
        /// <summary>
        /// Prior value of the sample. Needed to do low-pass.
        /// </summary>
        float bias = 0.0f;

        /// <summary>
        /// K = falloffFreq / sampleRate * 2 * PI
        /// Note: This is a simple/stupid single pole filter.
        /// </summary>
        /// <param name="fallOffFreq">Frequency at which point the falloff starts</param>
        /// <param name="sampleRate">Sample Rate (44100)</param>
        public HighPassFilter(int fallOffFreq, int sampleRate)
        {
            // Example: 50 Hz at 44100 gives K of about 0.00712. K above 1 makes the tracked bias
            // overshoot each sample, so the falloff must stay well below the sample rate.
            K = (float)fallOffFreq / (float)sampleRate * (float)Math.PI * 2.0f;
            Reset();
        }

        public void Reset()
        {
            bias = 0.0f;
        }

        public float[] Apply(float[] data)
        {
            for (int i = 0; i < data.Length; i++)
            {
                // bias tracks the low-frequency part of the signal, and subtracting it leaves the
                // high part. It carries over between calls, so consecutive buffers are treated as
                // one stream.
                bias += (data[i] - bias) * K;
                data[i] = data[i] - bias;
            }
            return data;
        }
    }
}
