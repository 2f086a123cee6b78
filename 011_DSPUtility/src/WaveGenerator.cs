using System;

namespace DSPUtility
{
    /// <summary>
    /// Class for creating audio (float normalized) waves
    /// </summary>
    public class WaveGenerator
    {
        /// <summary>
        /// The resolution of the lookup table used for this wave generator.
        /// More means more precise, but takes up more memory.
        /// </summary>
        private const int LookupResolution = 10000;

        /// <summary>
        /// Maps index to amplitude when computing WAV
        /// </summary>
        private static float[] lookupTable;

        /// <summary>
        /// Initialized the lookup table.
        /// </summary>
        static WaveGenerator()
        {
            // Holds one full sine period. Index i maps to angle i / 10000 * 2π.
            lookupTable = new float[LookupResolution];
            for (int i = 0; i < LookupResolution; i++)
            {
                lookupTable[i] = (float)Math.Sin((double)i / (double)LookupResolution * 2.0 * Math.PI);
            }
        }

        /// <summary>
        /// The point on the lookup table where we are currently at.
        /// Float is used because of accuracy necessities.
        /// </summary>
        private float phase = 0.0f;

        /// <summary>
        /// Initializes a new wave generator.
        /// </summary>
        public WaveGenerator()
        {
            this.phase = 0.0f;
        }

        /// <summary>
        /// Create a sine wave
        /// </summary>
        /// <param name="freq">Frequency in hertz. Values not less than 1</param>
        /// <param name="amplitude">Amplitude (0 - 1).</param>
        /// <param name="samplesPerSecond">Number of samples per second, e.g. 44100</param>
        /// <param name="audioLengthSecs">Audio length in seconds</param>
        /// <returns>Normalized audio signal</returns>
        public float[] Create(int freq, float amplitude, int samplesPerSecond, float audioLengthSecs)
        {
            // Convert from seconds to index length
            int numSamples = (int)(audioLengthSecs * samplesPerSecond);
            return Create(freq, amplitude, samplesPerSecond, numSamples);
        }

        /// <summary>
        /// Create a sine wave
        /// </summary>
        /// <param name="freq">Frequency in hertz. Values not less than 1</param>
        /// <param name="amplitude">Amplitude (0 - 1).</param>
        /// <param name="samplesPerSecond">Number of samples per second, e.g. 44100</param>
        /// <param name="numSamples">Length of output audio in samples</param>
        /// <returns>Normalized audio signal</returns>
        public float[] Create(int freq, float amplitude, int samplesPerSecond, int numSamples)
        {
            if (freq <= 0)
            {
                throw new ArgumentException("Frequency must be positive and non-zero.");
            }
            if (amplitude <= 0)
            {
                throw new ArgumentException("Amplitude must be positive and non-zero.");
            }
            if (samplesPerSecond <= 0)
            {
                throw new ArgumentException("Samples per second must be positive and non-zero.");
            }
            if (numSamples <= 0)
            {
                throw new ArgumentException("Number samples must be positive and non-zero.");
            }

            float[] audio = new float[numSamples];
            // Example: 44100 / 441 gives 100 samples per period, so phase advances 10000 / 100 =
            // 100 table entries per sample.
            float indexPerSample = (float)samplesPerSecond / (float)freq;

            for (int i = 0; i < audio.Length; i++)
            {
                // phase is truncated to an index, so the wrap loop below must keep it within 0 to
                // LookupResolution - 1.
                audio[i] = lookupTable[(int)phase] * amplitude;
                // phase is an instance field, so a following call continues the wave where the
                // previous one stopped, with no jump at the boundary.
                phase += LookupResolution / indexPerSample;
                // A while loop rather than a single subtraction, so a step of more than one full
                // table still wraps. Such a step happens when freq exceeds samplesPerSecond.
                while (phase > LookupResolution - 1)
                {
                    phase -= LookupResolution;
                }
            }

            return audio;
        }
    }
}
