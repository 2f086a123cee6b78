using System;
using System.Windows.Forms;

namespace SelvoRix
{
    /// <summary>
    /// This file is intend to contain a copy of the license information
    /// that is contained on the server. It will be used to make sure the
    /// license has not been tampered with.
    /// </summary>
    public class SoftwareLicenseFile
    {
        #region Properties

        /// <summary>
        /// Read from the integer under the VERSION key; a file without that key gives -1 cast to
        /// this enum.
        /// </summary>
        public LicenseManager.LicenseVersionNumber VersionNumber { get; private set; }
        public bool HasSerialNumber { get { return SerialNumber == 0u; } }
        ///<summary>Maximum number of GPS Subscribers this workstation can use.</summary>
        public uint GPSSubscribers { get; private set; }

        ///<summary>Maximum number of TurboVUi instances that can 
        ///simultaneously connect to the server.</summary>
        public uint MaxGatewayConnections { get; private set; }

        ///<summary>The TmpVUi license server serial number.</summary>
        public uint SerialNumber { get; private set; }

        ///<summary>Whether or not this Workstation is allowed to use Voice.</summary>
        public bool Voice { get; private set; }

        ///<summary>Whether or not this Workstation is allowed to use ProVUi GPS.</summary>
        public bool ProVUiGPS { get; private set; }

        ///<summary>This software license expiration date.</summary>
        public DateTime? ExpirationDate { get; private set; }

        ///<summary>Whether or not this Workstation is allowed to use Telemetry.</summary>
        public bool Telemetry { get; private set; }

        ///<summary>Whether or not this Workstation is allowed to use Text Messaging.</summary>
        public bool TextMessaging { get; private set; }

        ///<summary>Notes about the add-ons for this license</summary>
        public String Notes { get; private set; }
        #endregion

        /// <summary>
        /// Same as a license for serial number zero with nothing enabled.
        /// </summary>
        public SoftwareLicenseFile() : this(0)
        {
        }

        /// <summary>
        /// Every limit is zero and every add-on is off. There is no expiry, notes are empty, and
        /// the version is LessThan7.
        /// </summary>
        public SoftwareLicenseFile(uint serialNumber)
            : this(serialNumber, 0u, 0u, false, false, false, false, null, "",
                LicenseManager.LicenseVersionNumber.LessThan7)
        {
        }

        /// <summary>
        /// Values are stored exactly as given, with no range checks. Null notes are accepted, and a
        /// null expiration means the license never expires.
        /// </summary>
        public SoftwareLicenseFile(uint serialNumber, uint gpsSubscribrs, uint maxConnections, bool voice, bool provuiGPS,
            bool textMessaging, bool telemetry, DateTime? expiration, String notes, LicenseManager.LicenseVersionNumber versionNumber)
        {
            SerialNumber = serialNumber;
            GPSSubscribers = gpsSubscribrs;
            MaxGatewayConnections = maxConnections;
            Voice = voice;
            ProVUiGPS = provuiGPS;
            TextMessaging = textMessaging;
            Telemetry = telemetry;
            ExpirationDate = expiration;
            Notes = notes;
            VersionNumber = versionNumber;
        }
    }
}
