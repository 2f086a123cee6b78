using System.Collections.Generic;

namespace DSPUtility.Filters
{
    /// <summary>
    /// A collection of audio filters that can be applied.
    /// </summary>
    public class AudioFilterCollection
    {
        /// <summary>
        /// All audio filters
        /// </summary>
        private List<IAudioFilter> filterList = new List<IAudioFilter>();

        /// <summary>
        /// Initializes a new collection of audio filters.
        /// </summary>
        public AudioFilterCollection()
        {

        }

        /// <summary>
        /// Clear all the filters.
        /// </summary>
        public void Clear()
        {
            lock (filterList)
            {
                filterList.Clear();
            }
        }

        /// <summary>
        /// Add a filter to the collection.
        /// </summary>
        /// <param name="filter">Filter to add.</param>
        public void Add(IAudioFilter filter)
        {
            lock (filterList)
            {
                filterList.Add(filter);
            }
        }

        /// <summary>
        /// Reset all filters
        /// </summary>
        public void ResetFilters()
        {
            lock (filterList)
            {
                foreach (IAudioFilter filter in filterList)
                {
                    filter.Reset();
                }
            }
        }

        /// <summary>
        /// Apply all the filters to the raw data.
        /// Convenience method to convert to float normalized audio
        /// to apply filter, then convert back to raw.
        /// </summary>
        /// <param name="data">Raw audio that should be filtered.</param>
        /// <param name="bitsPerSample">Number of bits per sample (8 or 16)</param>
        /// <returns></returns>
        public byte[] ApplyFilters(byte[] data, int bitsPerSample)
        {
            // An empty list returns the input array itself, unconverted, so the 8/16-bit round
            // trip cannot alter the samples. The count is read outside the lock.
            if (filterList.Count > 0) // No need to convert to/from float (it could decrease precision!)
            {
                // Convert to normalized audio 
                float[] floatData = AudioUtil.RawToNorm(data, bitsPerSample);

                // Apply filters
                float[] processed = ApplyFilters(floatData);

                // Turn back into raw
                byte[] rawOut = AudioUtil.NormToRaw(processed, bitsPerSample);
                return rawOut;
            }
            else
            {
                return data;
            }
        }

        /// <summary>
        /// Apply all the filters to float normalized audio
        /// </summary>
        /// <param name="data">Audio data</param>
        /// <returns>Audio data adjusted by filter</returns>
        public float[] ApplyFilters(float[] data)
        {
            // Holding the lock during the whole chain keeps Add and Clear from changing the list
            // while the foreach is enumerating it.
            lock (filterList)
            {
                foreach (IAudioFilter filter in filterList)
                {
                    // Each filter may return a new array of a different length, as TrimBeginning
                    // does, so the next filter must receive the returned array and not the
                    // original.
                    data = filter.Apply(data);
                }
            }
            return data;
        }
    }
}
