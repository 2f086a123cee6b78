/*
 * Checks that a licence serialized with a key string reads back field for field only with that
 * key. It also checks that the licence manager reports nothing when there is no License.key and no
 * hardware key, and writes nothing. The last test wraps an in-memory register dongle in
 * TurboVUiDongle to show that the last-use date stored on the key cannot be moved back.
 */
using System;
using System.IO;
using System.Windows.Forms;
using LicenseManager;
using SelvoRix;
using Xunit;

public class LicenseTests
{
    /// <summary>
    /// The key file sits beside the running test binaries. Two tests require it to be absent, so a
    /// stray file there makes them fail.
    /// </summary>
    static readonly string LicenseKeyFile = Path.Combine(Application.StartupPath, "License.key");

    [Fact]
    public void LicenseFileIsReadBackOnlyWithTheKeyItWasWrittenWith()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        try
        {
            string path = Path.Combine(dir, "License.key");
            var written = new SoftwareLicenseFile(1234, 5, 3, true, false, true, false,
                new DateTime(2030, 1, 2, 3, 4, 5), "notes", LicenseVersionNumber.Version7);
            // The serialized bytes are written as they are; the reader gets them back with the
            // same key string.
            File.WriteAllBytes(path, new SoftwareLicenseSerializer().Serialize(written, "TestKey1"));

            var reader = new SoftwareLicenseFileReader();
            SoftwareLicenseFile read = reader.Read(path, "TestKey1");
            // The u suffixes make the expected values boxed uints, matching the uint properties.
            Assert.Equal(new object[] { 1234u, 5u, 3u, true, false, true, false, written.ExpirationDate, "notes", LicenseVersionNumber.Version7 },
                new object[] { read.SerialNumber, read.GPSSubscribers, read.MaxGatewayConnections, read.Voice, read.ProVUiGPS,
                    read.TextMessaging, read.Telemetry, read.ExpirationDate, read.Notes, read.VersionNumber });

            // No expiry is written as no entry and read back as none.
            File.WriteAllBytes(path, new SoftwareLicenseSerializer().Serialize(new SoftwareLicenseFile(7), "TestKey1"));
            // A licence built from its single-argument constructor has no expiry, and reading
            // gives back null rather than a default date.
            Assert.Null(reader.Read(path, "TestKey1").ExpirationDate);

            // A wrong key yields null, not an exception; so does a file that does not exist.
            Assert.Null(reader.Read(path, "OtherKey"));
            Assert.Null(reader.Read(Path.Combine(dir, "missing.key"), "TestKey1"));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void WithoutLicenseKeyFileThereIsNoLicence()
    {
        // Precondition for the null result: no key file next to the application.
        Assert.False(File.Exists(LicenseKeyFile));
        Assert.Null(DispatchLicenseManager.GetSoftwareLicenseParameters());
    }

    [Fact]
    public void WithoutDongleNoKeyIsFoundAndNoLicenceIsInstalled()
    {
        Assert.Null(DetectDongle.LoadDongle());
        using (var poller = new HardwareKeyPoller())
            Assert.False(poller.GetHardwareKeyInfo().validKey);

        // Polling starts with no dongle, so the key info stays invalid with serial 0.
        DispatchLicenseManager.InitDonglePolling();
        HardwareKeyInfo info = DispatchLicenseManager.GetHardwareKeyInfo();
        Assert.Equal((false, 0u), (info.validKey, info.SerialNumber));
        Assert.Null(DispatchLicenseManager.CreateNewSoftwareLicense());
        // Installing a licence without a key throws, and no License.key is created.
        Assert.Throws<NoHardwareKeyFoundException>(() => DispatchLicenseManager.SetSoftwareLicense(new byte[8]));
        Assert.False(File.Exists(LicenseKeyFile));
    }

    /// <summary>A key's registers, kept in memory.</summary>
    class RegisterDongle : IDongle
    {
        /// <summary>
        /// Four registers; the key's data lives only in this array.
        /// </summary>
        public readonly ushort[] Registers = new ushort[4];
        public uint? ReadSerialNumber() { return 42; }
        /// <summary>
        /// Copies data into the registers starting at the given index; a range past index 3 throws.
        /// </summary>
        public void WriteRange(int register, ushort[] data) { data.CopyTo(Registers, register); }
        public void Write(int register, ushort data) { Registers[register] = data; }
        public ushort? Read(int register) { return Registers[register]; }
        public ushort[] ReadRange(int register, int length) { return (ushort[])Registers.Clone(); }
    }

    [Fact]
    public void LastUseDateOnTheKeyOnlyMovesForward()
    {
        var dongle = new TurboVUiDongle(new RegisterDongle());
        DateTime before = DateTime.UtcNow;
        // ReadSerialNumber(true) returns the serial 42. The next assertion shows that it also
        // stamps the current time as the last-use date.
        Assert.Equal(42u, dongle.ReadSerialNumber(true));
        Assert.InRange(dongle.ReadDate().Value, before, DateTime.UtcNow);

        DateTime future = before.AddYears(1);
        // A date a year ahead is written directly.
        dongle.WriteDate(future);
        // Another stamping read leaves the future date in place, because the date only moves
        // forward.
        dongle.ReadSerialNumber(true);
        Assert.Equal(future, dongle.ReadDate());
        // Writing a date earlier than the stored one is refused with ArgumentException.
        Assert.Throws<ArgumentException>(() => dongle.WriteDate(DateTime.Now));
    }
}
