namespace DSPUtility.Filters
{
    /// <summary>
    /// Removes DC offset by applying a 50Hz high-pass filter.
    /// </summary>
    public class DCOffsetRemoveFilter : HighPassFilter
    {
        /// <summary>
        /// Fixed falloff, so only content near or below 50 Hz is attenuated.
        /// </summary>
        private const int falloffFreq = 50;
        public DCOffsetRemoveFilter(int sampleRate) : base(falloffFreq, sampleRate)
        {
        }
    }
}
