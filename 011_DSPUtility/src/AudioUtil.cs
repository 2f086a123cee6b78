/*
 * Converts raw 8-bit or 16-bit PCM bytes to floats around [-1, 1] and back, and measures or
 * reshapes the level of float audio. Raw input enters through RawToNorm and leaves through
 * NormToRaw, which clamps before packing. The byte overload of NormalizeAudio chains these two
 * around the float overload, which is built from the min/max, offset and scale helpers. The RMS
 * and decibel methods also start from RawToNorm and read the floats as interleaved channels. The
 * class holds no state; Clamp changes the array it is given, while OffsetAudio and ScaleAudio
 * return new arrays.
 */
using System;

namespace DSPUtility
{
    public static class AudioUtil
    {
        /// <summary>
        /// Clamps to the full normalized range that NormToRaw expects.
        /// </summary>
        public static float[] Clamp(float[] data)
        {
            return Clamp(data, -1.0f, 1.0f);
        }

        /// <summary>
        /// Writes into the caller's array and returns that same array, so the input is changed.
        /// Values already within [min, max] are left as they are.
        /// </summary>
        public static float[] Clamp(float[] data, float min, float max)
        {
            if (min > max)
            {
                throw new Exception("Min > Max");
            }

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > max)
                {
                    data[i] = max;
                }
                else if (data[i] < min)
                {
                    data[i] = min;
                }
            }
            return data;
        }

        /// <summary>
        /// Output length is one float per byte at 8 bits and one per byte pair at 16 bits.
        /// </summary>
        public static float[] RawToNorm(byte[] data, int bits)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data cannot be null.");
            }
            if (bits != 8 && bits != 16)
            {
                throw new ArgumentOutOfRangeException("Illegal number of bits.");
            }

            if (bits == 8)
            {
                float[] output = new float[data.Length];
                for (int i = 0; i < output.Length; i++)
                {
                    // Unsigned 8-bit samples are centred on 128. For example, 0 maps to -1.0, 128
                    // to 0.0 and 255 to 127/128, about 0.992.
                    output[i] = ((float)data[i] - 128.0f) / 128.0f;
                }
                return output;
            }
            else if (bits == 16)
            {
                float[] output = new float[data.Length / 2];
                for (int i = 0; i < data.Length; i += 2)
                {
                    // Reads two bytes as a signed short in the machine's byte order, which is how
                    // BitConverter works.
                    short sValue = BitConverter.ToInt16(data, i);
                    // Divides by 32767, so 32767 maps to 1.0 and -32768 maps to about -1.00003,
                    // slightly below -1.
                    output[i / 2] = ((float)sValue) / 32767.0f;
                }
                return output;
            }
            else
            {
                return null;
            }
        }

        public static byte[] NormToRaw(float[] data, int bits)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data cannot be null.");
            }
            if (bits != 8 && bits != 16)
            {
                throw new ArgumentOutOfRangeException("Illegal number of bits.");
            }

            // Clamping first keeps the 16-bit cast within Int16 range. It also changes the
            // caller's array in place.
            data = Clamp(data);

            if (bits == 8)
            {
                byte[] output = new byte[data.Length];
                for (int i = 0; i < output.Length; i++)
                {
                    // Maps [-1, 1] onto [0, 256]. For example, -1 gives 0, 0 gives 128, and 1
                    // gives 256, which Math.Min caps at 255.
                    output[i] = (byte)Math.Min(255f, (((float)data[i] + 1f) / 2.0f) * 256);
                }
                return output;
            }
            else if (bits == 16)
            {
                byte[] output = new byte[data.Length * 2];
                for (int i = 0; i < data.Length; i++)
                {
                    // Maps [-1, 1] onto [-32768, 32767]. For example, 1 gives 32767 and -1 gives
                    // -32768. For 0 the result is -0.5, which the cast truncates toward zero to
                    // give 0.
                    byte[] value = BitConverter.GetBytes((Int16)((((float)data[i] + 1) / 2.0f) * 65535 - 32768));
                    output[i * 2] = value[0];
                    output[i * 2 + 1] = value[1];
                }
                return output;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Decodes, normalizes and re-encodes, so the output has the same bit depth and byte length
        /// as the input.
        /// </summary>
        public static byte[] NormalizeAudio(byte[] wave, int bits)
        {
            if (bits != 8 && bits != 16)
            {
                throw new ArgumentException("Only 8 or 16 bits accepted.");
            }
            if (wave == null)
            {
                throw new ArgumentNullException("Wave cannot be null");
            }
            
            // Read and construct single values for both channels, scale it up 
            float[] audio = RawToNorm(wave, bits);

            // Normalize
            audio = NormalizeAudio(audio);

            // Create new bytes from audio
            byte[] newBytes = NormToRaw(audio, bits);

            return newBytes;
        }

        /// <summary>
        /// Centres the signal between its extremes and then stretches it so the peaks reach ±1.
        /// </summary>
        public static float[] NormalizeAudio(float[] floats)
        {
            if (floats == null)
            {
                throw new ArgumentNullException("floats cannot be null");
            }

            float max = GetMaxAmplitude(floats);
            float min = GetMinAmplitude(floats);
            float mid = (max + min) / 2;
            // Constant input makes max equal mid, so scale falls back to 1 and the output is all
            // zeros. Empty input gives min and max at the float extremes.
            float scale = (max > mid) ? (float)(1 / (max - mid)) : 1f;
            floats = OffsetAudio(floats, -mid);
            floats = ScaleAudio(floats, scale);

            return floats;
        }

        /// <summary>
        /// Returns a new array and leaves the input unchanged.
        /// </summary>
        public static float[] ScaleAudio(float[] normalizedAudio, float scale)
        {
            float[] output = new float[normalizedAudio.Length];
            for (int i = 0; i < output.Length; i++)
            {
                output[i] = normalizedAudio[i] * scale;
            }
            return output;
        }

        public static float[] OffsetAudio(float[] normalizedAudio, float offset)
        {
            if (normalizedAudio == null)
            {
                throw new ArgumentNullException("Audio cannot be null.");
            }

            float[] output = new float[normalizedAudio.Length];
            for (int i = 0; i < normalizedAudio.Length; i++)
            {
                output[i] = normalizedAudio[i] + offset;
            }
            return output;
        }

        public static float GetMaxAmplitude(float[] normalizedAudio)
        {
            if (normalizedAudio == null)
            {
                throw new ArgumentNullException("Audio cannot be null.");
            }

            // Starts at the most negative finite float, so any real sample replaces it.
            float max = float.MinValue;
            foreach (float f in normalizedAudio)
            {
                max = (float)Math.Max(f, max);
            }

            return max;
        }

        public static float GetMinAmplitude(float[] normalizedAudio)
        {
            if (normalizedAudio == null)
            {
                throw new ArgumentNullException("Audio cannot be null.");
            }

            float min = float.MaxValue;
            foreach (float f in normalizedAudio)
            {
                min = (float)Math.Min(min, f);
            }

            return min;
        }

        /// <summary>
        /// Get the RMS of the data
        /// </summary>
        /// <param name="samples">Raw samples</param>
        /// <param name="bitsPerSample">8 or 16 currently</param>
        /// <param name="numChannels">Number of channels this sample represents.</param>
        /// <returns>List of Root Mean Squares, 1 for each channel.</returns>
        public static double[] GetRootMeanSquare(byte[] samples, int bitsPerSample, int numChannels)
        {
            // Samples are interleaved, so sample index modulo numChannels gives the channel.
            // `length` counts frames, meaning samples per channel.
            double[] rms = new double[numChannels];
            float[] normalized = AudioUtil.RawToNorm(samples, bitsPerSample);
            int length = normalized.Length / numChannels;
            for (int sampleIdx = 0; sampleIdx < normalized.Length; sampleIdx += numChannels)
            {
                // Go through every channel
                for (int channel = 0; channel < numChannels; channel++)
                {
                    float val = normalized[sampleIdx + channel];
                    rms[channel] += val * val;
                }
            }

            // Square the rms and finish
            for (int i = 0; i < rms.Length; i++)
            {
                double avg = rms[i] / length;
                rms[i] = Math.Sqrt(avg);
            }
            return rms;
        }

        /// <summary>
        /// Get the Decibels of the given audio data.
        /// </summary>
        /// <param name="samples">Raw samples</param>
        /// <param name="bitsPerSample">Number of bits per sample in raw</param>
        /// <param name="numChannels">Number of audio channels in the raw signal.</param>
        /// <returns>List of decibels, 1 for each audio channel.</returns>
        public static double[] GetDecibels(byte[] samples, int bitsPerSample, int numChannels)
        {
            double[] rms = GetRootMeanSquare(samples, bitsPerSample, numChannels);
            double[] db = new double[rms.Length];
            for (int i = 0; i < db.Length; i++)
            {
                // This gives decibels relative to a full-scale RMS of 1.0. For example, an RMS of
                // 0.5 gives about -6.02 dB, and an RMS of 0 gives negative infinity.
                double f = Math.Log10(rms[i]);
                double dbVal = 20.0 * f;
                db[i] = dbVal;
            }
            return db;
        }
    }
}
