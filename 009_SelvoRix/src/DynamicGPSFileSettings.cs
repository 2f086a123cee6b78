using System.Collections.Generic;
using CustomSerializer;

namespace SelvoRix
{
    /// <summary>
    /// This class is created to save the extra placemarkers for the GPS.
    /// </summary>
    public class DynamicGPSFileSettings : FileSettingsSerializer
    {
        /// <summary>
        /// Starts as an empty list so callers can add placemarkers without a null check.
        /// </summary>
        public List<PlacemarkerData> placemarkers;


        public DynamicGPSFileSettings(string path) : base(path)
        {
            placemarkers = new List<PlacemarkerData>();
        }
    }
}
