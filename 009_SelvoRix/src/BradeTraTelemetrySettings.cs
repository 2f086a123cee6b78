using System;

namespace SelvoRix
{
    /// <summary>
    /// Used as a file data header to define all customizable aspects of a BradeTra.
    /// </summary>
    [Serializable]
    public class BradeTraTelemetrySettings
    {
        /// <summary>
        /// The designated ID of the BradeTra.
        /// Defaults to 0, and must not be more than 255.
        /// </summary>
        public uint radioID;

        /// <summary>
        /// The string representation of the user's IP.
        /// This must be defined in order for anything to work. 
        /// </summary>
        public string ip;

        /// <summary>
        /// Creates a new BradeTraTelemetrySettings with the given radio ID and IP.
        /// </summary>
        /// <param name="radioID">The designated ID of the BradeTra.</param>
        /// <param name="ip">The string representation of the IP.</param>
        public BradeTraTelemetrySettings(uint radioID, string ip)
        {
            // The value is stored without a range check, although the field comment allows at most
            // 255.
            this.radioID = radioID;
            this.ip = ip;
        }
    }
}
