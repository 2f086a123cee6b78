using System;

namespace ValneTia.Audio
{
    /// <summary>
    /// Utility definition for audio buffers.
    /// </summary>
    public class PCMFormat
    {
        /// <summary>
        /// Get the sample rate in hertz.
        /// </summary>
        public int SampleRateInHz { get; private set; }
        /// <summary>
        /// Get the bit size.
        /// </summary>
        public int BitSize { get; private set; }
        /// <summary>
        /// Get the number of channels.
        /// </summary>
        public int NumberChannels { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sampleRateInHz"></param>
        /// <param name="bitsize"></param>
        /// <param name="numberChannels"></param>
        public PCMFormat(int sampleRateInHz, int bitsize, int numberChannels)
        {
            // Bit size must be at least 8 and a multiple of 8, so every sample fills whole bytes
            // and BytesPerSample never truncates.
            if (bitsize < 8)
                throw new ArgumentException("illegal number of bits");

            if (sampleRateInHz < 1)
                throw new ArgumentException("sample rate must be greater than 0");

            if (numberChannels < 1)
                throw new ArgumentException("number channels must be greater than 0");

            if (bitsize % 8 != 0)
                throw new ArgumentException("bitsize must be a factor of 8");

            // All three values are checked before any is stored, so a rejected argument leaves no
            // half-built instance.
            SampleRateInHz = sampleRateInHz;
            BitSize = bitsize;
            NumberChannels = numberChannels;
        }

        /// <summary>
        /// Get the number of bytes in one second of audio data.
        /// </summary>
        public int BytesPerSecond
        {
            get
            {
                // Example: 16-bit stereo at 44100 Hz gives 4 bytes per frame times 44100, or
                // 176400 bytes per second.
                return FrameSize * SampleRateInHz;
            }
        }

        /// <summary>
        /// Bytes taken by one sample of one channel; the constructor ensures BitSize divides
        /// evenly, so 24 bits gives 3.
        /// </summary>
        public int BytesPerSample
        {
            get
            {
                return BitSize / 8;
            }
        }

        /// <summary>
        /// Bytes taken by one sample across all channels, e.g. 2 bytes times 2 channels gives 4.
        /// </summary>
        public int FrameSize
        {
            get
            {
                return BytesPerSample * NumberChannels;
            }
        }

        /// <summary>
        /// Returns FrameSize minus the remainder of numberBytes against the frame size. Example
        /// with a 4-byte frame: 10 bytes leaves 2 over, so the result is 2.
        /// </summary>
        public int EnsureIntegralNumberBytes(int numberBytes)
        {
            int overage = numberBytes % FrameSize;

            return FrameSize - overage;
        }
    }
}
