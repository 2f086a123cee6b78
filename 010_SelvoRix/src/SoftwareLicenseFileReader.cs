/*
 * Turns an encrypted license blob back into a SoftwareLicenseFile. The bytes come from a path or
 * are passed in directly, are decrypted with the given key and deserialized into a
 * string-to-string map. Each known key is then parsed with its own fallback default. The result is
 * null when the file does not exist, when deserializing throws, or when the result is not a
 * Dictionary<string, string>.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SelvoRix
{
    public class SoftwareLicenseFileReader
    {
        public SoftwareLicenseFileReader()
        {
        }

        public SoftwareLicenseFile Read(String filepath, String encryptionKey)
        {
            // A missing path gives null rather than an exception; File.Exists also reports false
            // for a directory or a path the process cannot check.
            if (File.Exists(filepath))
            {
                byte[] encData = File.ReadAllBytes(filepath);
                return Read(encData, encryptionKey);
            }
            else
                return null;
        }

        public SoftwareLicenseFile Read(byte[] encData, string encryptionKey)
        {
            // Only the deserialize step below sits inside the try; this decrypt call does not.
            byte[] srcData = TurboVUi.DataUtil.Decrypt(encData, encryptionKey);
            Dictionary<string, string> licenseMap = null;
            try
            {
                // The as-cast turns any other object type into null, so a wrong type ends in the
                // same null return as a thrown exception.
                licenseMap = TurboVUi.DataUtil.Deserialize(srcData) as Dictionary<string, string>;
            }
            catch (Exception)
            {
            }
            if (licenseMap != null)
            {
                // Absent or unparseable keys fall back silently; for example, "GPS_SUBSCRIBERS" =
                // "-3" fails uint.Parse and becomes 0.
                uint serialNumber = parseUInt(licenseMap, "SERIAL_NUMBER", 0);
                uint gpsSubscribers = parseUInt(licenseMap, "GPS_SUBSCRIBERS", 0);
                uint maxGatewayConnections = parseUInt(licenseMap, "GATEWAY_CONNECTIONS", 0);
                bool voice = parseBool(licenseMap, "VOICE", false);
                bool textMessaging = parseBool(licenseMap, "TEXT_MESSAGING", false);
                bool telemetry = parseBool(licenseMap, "TELEMETRY", false);
                bool provuiGPS = parseBool(licenseMap, "PROVUI_GPS", false);
                string notes = parseString(licenseMap, "NOTES", "");
                // DateTime.MaxValue is the marker for a missing or unparseable date, and the check
                // below maps it to null, meaning no expiry; a stored date equal to MaxValue also
                // becomes null.
                DateTime? expirationDate = parseDateTime(licenseMap, "EXPIRATION_DATE", DateTime.MaxValue);
                // A missing VERSION gives -1; the enum cast below accepts any int, whether or not
                // it names a member.
                int versionNumber = parseInt(licenseMap, "VERSION", -1);

                if (expirationDate == DateTime.MaxValue) expirationDate = null;

                SoftwareLicenseFile licenseFile = new SoftwareLicenseFile(serialNumber, gpsSubscribers,
                    maxGatewayConnections, voice, provuiGPS, textMessaging, telemetry, expirationDate, notes, (LicenseManager.LicenseVersionNumber)versionNumber);
                return licenseFile;
            }
            else
                return null;
        }

        private DateTime parseDateTime(Dictionary<string, string> dict, string key, DateTime defaultValue)
        {
            DateTime dt;
            if (dict.ContainsKey(key))
            {
                string str = dict[key];
                try
                {
                    // DateTime.Parse reads the text using the current culture, the same culture
                    // the serializer's string concatenation writes with.
                    dt = DateTime.Parse(str);
                }
                catch { dt = defaultValue; }
            }
            else
                dt = defaultValue;
            return dt;
        }

        private string parseString(Dictionary<string, string> dict, string key, string defaultValue)
        {
            if (dict.ContainsKey(key))
            {
                return dict[key];
            }
            else
                return defaultValue;
        }

        private bool parseBool(Dictionary<string, string> dict, string key, bool defaultValue)
        {
            bool val;
            if (dict.ContainsKey(key))
            {
                // bool.Parse accepts "True" and "False" in any letter case, which covers the text
                // the serializer writes.
                try { val = bool.Parse(dict[key]); }
                catch
                {
                    val = defaultValue;
                }
            }
            else
                val = defaultValue;
            return val;
        }

        private int parseInt(Dictionary<string, string> dict, string key, int defaultValue)
        {
            int retVal;
            if (dict.ContainsKey(key))
            {
                string str = dict[key];
                try
                {
                    retVal = int.Parse(str);
                }
                catch { retVal = defaultValue; }
            }
            else
                retVal = defaultValue;
            return retVal;
        }

        private uint parseUInt(Dictionary<string, string> dict, string key, uint defaultValue)
        {
            uint retVal;
            if (dict.ContainsKey(key))
            {
                string str = dict[key];
                try
                {
                    // uint.Parse throws on negative text, values above 4294967295 or a null value;
                    // the catch sends all of these to the default.
                    retVal = uint.Parse(str);
                }
                catch { retVal = defaultValue; }
            }
            else
                retVal = defaultValue;
            return retVal;
        }
    }
}
