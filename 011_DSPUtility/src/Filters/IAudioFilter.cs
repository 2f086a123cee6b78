namespace DSPUtility.Filters
{
    /// <summary>
    /// Interface used to process streaming audio data.
    /// </summary>
    public interface IAudioFilter
    {
        /// <summary>
        /// Reset the state of this filter.
        /// </summary>
        void Reset();

        /// <summary>
        /// Apply the filter to normalized, float audio data.
        /// </summary>
        float[] Apply(float[] data);
    }
}
