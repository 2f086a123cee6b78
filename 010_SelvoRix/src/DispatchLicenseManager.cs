/*
 * Manages software licenses tied to a hardware dongle. Init writes the embedded native DLLs beside
 * the executable, and InitDonglePolling starts a background poller. The license methods use the
 * poller's latest reading to create, read and store encrypted license data. Every encrypt and
 * decrypt call takes its key from GetEncKey, so a license made by CreateNewSoftwareLicense can be
 * read back by ReadSoftwareLicense or from License.key. InitDonglePolling must run before any
 * method that calls GetHardwareKeyInfo, because keyPoller stays null until then.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;
using SNTLLib;
using System.Windows.Forms;
using LicenseManager;
using TurboVUi;
using DispatchLicenseManagerLib.Properties;

namespace SelvoRix
{
    public class DispatchLicenseManager
    {
        private const ushort DEVELOPER_ID = 51331; //0xC883
        private const ushort DESIGN_ID = 15767; //0x3D97
        private const int SERIAL_NUMBER_ADDR = 589840; //0x90010


        static Ultrapro ultrapro = null;
        static bool isConnected = false;
        static int failCount = 0;

        static HardwareKeyInfo lastLicenseKeyInfo = new HardwareKeyInfo();

        static string LICENSE_KEY_FILE = Path.Combine(
                Application.StartupPath,
                "License.key"
            );

        static HardwareKeyPoller keyPoller;

        public static bool Init()
        {

            // The resource list and the file names are paired by index, so both must keep the same
            // order and length.
            List<byte[]> list = new List<byte[]>()
            {
                Resources.ux32w,
                Resources.kl2dll32
            };

            string[] names =
            {
              "ux32w.dll",
              "kl2dll32.dll"
            };

            for (int i = 0; i < names.Length; i++)
            {
                string name = names[i];
                try
                {
                    string filename = Path.Combine(Application.StartupPath, name);
                    // Existing files are left as they are, and write errors are swallowed, so Init
                    // returns true even when a DLL could not be written.
                    if (!File.Exists(filename))
                    {
                        byte[] data = list[i];
                        File.WriteAllBytes(filename, data);
                    }
                }
                catch (Exception)
                {
                }
            }

            return true;
        }

        public static void SetUpdateHardwareKeyDate(bool updateDate)
        {
            HardwareKeyPoller.ShouldUpdateDate = updateDate;
        }

        public static void InitDonglePolling()
        {
            // A second call throws, so only one poller timer ever runs.
            if (keyPoller != null)
                throw new ArgumentException("Only can init once.");

            keyPoller = new HardwareKeyPoller();
        }

        public static HardwareKeyInfo GetHardwareKeyInfo()
        {
            HardwareKeyInfo info = keyPoller.GetHardwareKeyInfo();
            if (info.validKey)
                return info;

            // An invalid reading is replaced by a fresh value with serial 0, so callers never see
            // the serial or access date of a removed key.
            HardwareKeyInfo rtn = new HardwareKeyInfo();
            rtn.SerialNumber = 0;
            rtn.validKey = false;
            return rtn;
        }

        public static SoftwareLicenseFile GetSoftwareLicenseParameters()
        {
            SoftwareLicenseFileReader reader = new SoftwareLicenseFileReader();
            SoftwareLicenseFile licenseFile = null;
            // Any failure, such as a missing file or a wrong key, yields null instead of an
            // exception.
            try
            {
                licenseFile = reader.Read(LICENSE_KEY_FILE, GetEncKey());
            }
            catch { }

            return licenseFile;
        }

        public static SoftwareLicenseFile ReadSoftwareLicense(byte[] encData)
        {
            SoftwareLicenseFileReader reader = new SoftwareLicenseFileReader();
            return reader.Read(encData, GetEncKey());
        }

        public static void SetSoftwareLicense(byte[] encData)
        {
            HardwareKeyInfo info = GetHardwareKeyInfo();
            // License.key is overwritten only when the key is present and the license's
            // SERIAL_NUMBER entry equals its serial. A missing entry or a mismatch throws
            // SoftwareLicenseDoesNotMatchHardwareKeyException, and no key throws
            // NoHardwareKeyFoundException.
            if (info.validKey)
            {
                byte[] decData = DataUtil.Decrypt(encData, GetEncKey());
                Dictionary<string, string> licenseParams = (Dictionary<string, string>)DataUtil.Deserialize(decData);

                if (licenseParams.ContainsKey(SoftwareLicenseConstants.SERIAL_NUMBER))
                {
                    int serialNo = Convert.ToInt32(licenseParams[SoftwareLicenseConstants.SERIAL_NUMBER]);
                    if (serialNo == info.SerialNumber)
                    {
                        File.WriteAllBytes(LICENSE_KEY_FILE, encData);
                        return;
                    }
                }

                throw new SoftwareLicenseDoesNotMatchHardwareKeyException();
            }

            throw new NoHardwareKeyFoundException();
        }

        public static byte[] CreateNewSoftwareLicense()
        {
            HardwareKeyInfo info = GetHardwareKeyInfo();

            if (info.validKey)
            {
                SoftwareLicenseFile licenseFile = new SoftwareLicenseFile(info.SerialNumber);
                return CreateNewSoftwareLicense(licenseFile);
            }

            // Returns null instead of throwing when no valid key is present.
            return null;
        }

        public static byte[] CreateNewSoftwareLicense(SoftwareLicenseFile licenseFile)
        {
            SoftwareLicenseSerializer slp = new SoftwareLicenseSerializer();

            byte[] encData = slp.Serialize(licenseFile, GetEncKey());
            return encData;
        }

        private static string GetEncKey()
        {
            // Builds an eight-character key: each step adds a polynomial-and-trig term of n to the
            // running total i and appends i mod 256 as a char. It depends on no input, so every
            // call returns the same string.
            string data = "";
            int i = 13;
            for (int n = 0; n < 8; n++)
            {
                i += (int)(2 + n * 3 + 5 * Math.Pow(n, 2) + 11 * Math.Sin(n / 4) + 7 * Math.Cos(n / 3));
                data += (char)(i % 256);
            }
            return data;
        }
    }
}
