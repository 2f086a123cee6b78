namespace GPSHandler
{
    /// <summary>
    /// A hint to inform the geocode provider how accurate the geocoding should be
    /// </summary>
    public enum GeocodeAccuracyHint
    {
        /// <summary>
        /// When the faster, possibly less accurate geocoding should be done
        /// </summary>
        Fast,

        /// <summary>
        /// When the geocoder should return the most accurate address possible
        /// </summary>
        Precise
    }
}
