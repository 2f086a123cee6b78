using System;
namespace DSPUtility.Filters
{
    /// <summary>
    /// This class trims the beginning of a specific recording. It will
    /// remove anything from the beginning that is below a certain threshold
    /// (power).
    /// </summary>
    public class TrimBeginning : IAudioFilter
    {
        /// <summary>
        /// Hysteresis for when the filter has encountered the first sample 
        /// that was above the threshold.
        /// </summary>
        private bool hasReachedThreshold = false;

        /// <summary>
        /// Threshold for trimming off data. Absolute value is used, so 
        /// samples with values of +/- threshold are accepted.
        /// </summary>
        private float threshold = 0.0f;

        /// <summary>
        /// Number of samples that were trimmed off from the start
        /// </summary>
        private long trimmedCount = 0;

        /// <summary>
        /// Create a filter that trims off the front of a data stream.
        /// </summary>
        /// <param name="threshold">Threshold that should be ignored on.</param>
        public TrimBeginning(float threshold)
        {
            // The absolute value is stored so the two-sided comparison in GetIdxAboveThreshold
            // works for a negative argument too.
            this.threshold = Math.Abs(threshold);
            Reset();
        }

        public void Reset()
        {
            hasReachedThreshold = false;
            trimmedCount = 0;
        }

        public float[] Apply(float[] data)
        {
            // Once a sample has crossed the threshold, every later buffer passes through unchanged
            // until Reset. This is what lets trimming span several streaming buffers.
            if (hasReachedThreshold)
            {
                return data;
            }
            else
            {
                return TrimData(data);
            }
        }

        private float[] TrimData(float[] data)
        {
            int idxAboveThreshold = GetIdxAboveThreshold(data);

            // Make sure the index is not negative if it was found.
            // If not found, index is -1.
            if (idxAboveThreshold >= 0)
            {
                // Running total across calls. Only Reset clears it.
                trimmedCount += idxAboveThreshold;
                Console.WriteLine("TrimmedCount = " + trimmedCount);
                // Trim the beginning of the data
                hasReachedThreshold = true;
                // The first sample at or beyond the threshold is kept as the first output sample.
                float[] output = new float[data.Length - idxAboveThreshold];
                Array.Copy(data, idxAboveThreshold, output, 0, output.Length);
                return output;
            }
            else
            {
                // Could not find any values above the threshold
                trimmedCount += data.Length;
                // A buffer that is entirely quiet becomes empty, and the filter keeps trimming in
                // the next call.
                return new float[] { };
            }
        }

        private int GetIdxAboveThreshold(float[] data)
        {
            for (int i = 0; i < data.Length; i++)
            {
                // Equality counts as reached. A threshold of 0 therefore matches the first sample
                // and trims nothing.
                if (data[i] >= threshold || data[i] <= -threshold)
                {
                    // Found the first value beyond the threshold.
                    return i;
                }
            }

            return -1;
        }
    }
}
