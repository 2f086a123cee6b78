using System;

namespace SelvoRix
{
    /// <summary>
    /// The licence flags the screens read, built from a licence's values (001 builds one from the
    /// SoftwareLicenseFile that GetSoftwareLicenseParameters returns). GPS counts as licensed when
    /// the licence allows at least one GPS subscriber.
    /// </summary>
    public class DispatchLicenseSettings
    {
        public DispatchLicenseSettings(bool flag, int maxConnections, bool telemetry, int gpsSubscribers, bool voice,
            bool textMessaging, DateTime? expirationDate)
        {
            MaxConnections = maxConnections;
            TelemetryOption = telemetry;
            GPSSubscribers = gpsSubscribers;
            GPSOption = gpsSubscribers > 0;
            VoiceOption = voice;
            TextOption = textMessaging;
        }

        ///<summary>Maximum number of gateways that can be connected at once.</summary>
        public int MaxConnections { get; private set; }

        ///<summary>Number of subscriber IDs the licence allows GPS for.</summary>
        public int GPSSubscribers { get; private set; }

        public bool GPSOption { get; private set; }

        public bool TelemetryOption { get; private set; }

        public bool VoiceOption { get; private set; }

        public bool TextOption { get; private set; }
    }
}
