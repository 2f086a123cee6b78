/*
 * Builds the encrypted bytes that SoftwareLicenseFileReader.Read reverses. Each license property
 * is written as text under the same keys the reader looks up. The map is then serialized and
 * encrypted with the given key, so reading it back needs that same key.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelvoRix
{
    public class SoftwareLicenseSerializer
    {
        public byte[] Serialize(SoftwareLicenseFile licenseFile, string encodeKey)
        {
            Dictionary<string, string> licenseMap = new Dictionary<string, string>();
            // When there is no expiration date the key is left out; the reader then falls back to
            // its MaxValue marker and returns null again.
            if(licenseFile.ExpirationDate.HasValue)
            {
            // Concatenation formats the date in the current culture's general pattern, so
            // fractions of a second are not stored.
            licenseMap["EXPIRATION_DATE"] = "" + licenseFile.ExpirationDate.Value;
            }
            licenseMap["SERIAL_NUMBER"] = "" + licenseFile.SerialNumber;
            licenseMap["PROVUI_GPS"] = "" + licenseFile.ProVUiGPS;
            // Notes is stored as it stands, even if null; the reader hands that value back
            // unchanged.
            licenseMap["NOTES"] = licenseFile.Notes;
            licenseMap["TELEMETRY"] = "" + licenseFile.Telemetry;
            licenseMap["TEXT_MESSAGING"] = "" + licenseFile.TextMessaging;
            licenseMap["VOICE"] = "" + licenseFile.Voice;
            licenseMap["GPS_SUBSCRIBERS"] = "" + licenseFile.GPSSubscribers;
            licenseMap["GATEWAY_CONNECTIONS"] = "" + licenseFile.MaxGatewayConnections;
            // The enum is written as its int, which the reader's int.Parse and cast restore.
            licenseMap["VERSION"] = "" + (int)licenseFile.VersionNumber;

            byte[] src = TurboVUi.DataUtil.Serialize(licenseMap);
            byte[] encData = TurboVUi.DataUtil.Encrypt(src, encodeKey);
            return encData;
        }
    }
}
