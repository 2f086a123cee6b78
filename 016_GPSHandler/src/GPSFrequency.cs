using System.Linq;

namespace GPSHandler
{
    /// <summary>
    /// Represents how often we have received position information from a device
    /// </summary>
    public enum GPSFrequency
    {
        /// <summary>
        /// We haven't received gps update yet
        /// </summary>
        UNKNOWN,

        /// <summary>
        /// We are receiving fresh position updates at the rate we consider 'normal'
        /// </summary>
        FRESH,

        /// <summary>
        /// We haven't received any position in a time configured to consider us 'stale'
        /// </summary>
        STALE
    }
}
