namespace SelvoRix
{
    public class SoftwareLicenseConstants
    {
        /// <summary>
        /// A uint that represents the serial number of the hardware key
        /// that this license can be issued to.
        /// </summary>
        public const string SERIAL_NUMBER = "SERIAL_NUMBER";
        /// <summary>
        /// A uint that represents the epoch minutes representation of date since
        /// the last time the hardware key was accessed.
        /// For example, if the current date/time is 10/23/2008 9:00AM and the
        /// application was last accessed at 10/20/2008 9:00AM, then the stored
        /// value is 4320
        /// </summary>
        public const string EXPIRATION_DATE = "EXPIRATION_DATE";
        /// <summary>
        /// A uint representing the number of gateways that can be connected to the application
        /// at any one time.
        /// </summary>
        public const string GATEWAY_CONNECTIONS = "GATEWAY_CONNECTIONS";
        public const string GPS_SUBSCRIBERS = "GPS_SUBSCRIBERS";
        public const string PROVUI_GPS = "PROVUI_GPS";
        public const string TELEMETRY = "TELEMETRY";
        public const string VOICE = "VOICE";
        public const string TEXT_MESSAGING = "TEXT_MESSAGING";
        public const string NOTES = "NOTES";
        public const string VERSION_NUMBER = "VERSION";

        /// <summary>
        /// Zero means no hardware key. GetHardwareKeyInfo also reports serial 0 when there is no
        /// valid key.
        /// </summary>
        public const uint UNASSIGNED_SERIAL_NUMBER = 0;
    }
}
