// Stand-in for the Sentinel UltraPro USB dongle (a device) and its COM library SNTLLib (ux32w.dll): no dongle is plugged in.
namespace SNTLLib
{
    /// <summary>
    /// Every call answers with a non-zero status, which callers take as failure: no key is
    /// found, so no licence is granted and no value is read.
    /// </summary>
    public class Ultrapro
    {
        private const ushort NoKeyFound = 1;

        public ushort SFNTsntlInitialize()
        {
            return NoKeyFound;
        }

        public ushort SFNTsntlSetContactServer(string serverName)
        {
            return NoKeyFound;
        }

        public ushort SFNTsntlGetLicense(ushort developerId, ushort designId, int licenseId)
        {
            return NoKeyFound;
        }

        public ushort SFNTsntlReadValue(int address, out uint value)
        {
            value = 0;
            return NoKeyFound;
        }

        public void Dispose()
        {
        }
    }
}
