/*
 * Decides whether a GPS sample is dropped based on the reported speed alone, and offers a
 * feet-to-kilometre conversion.
 */
using TurboVUi;

namespace GPSHandler
{
    public class DistanceGPSPointFilter : IGPSPointFilter
    {
        private readonly double kmRadius;

        public DistanceGPSPointFilter(double kmRadius)
        {
            this.kmRadius = kmRadius;
        }

        /// <summary>
        /// Divides by 3280.84 feet per kilometre, e.g. 5280 ft gives about 1.609 km.
        /// </summary>
        public static double FeetToKilometers (double feet)
        {
            double ftPerKm = 3280.84;
            return feet / ftPerKm;
        }

        #region IGPSPointFilter Members

        /// <summary>
        /// Discards below 1 mph: 0.5 returns true, 1.0 returns false.
        /// </summary>
        public bool DiscardPoint(double lastLat, double lastLng, double lat, double lng, double speedMPH)
        {
            return (speedMPH < 1);
        }

        #endregion
    }
}
