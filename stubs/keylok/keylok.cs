// Stand-in for the KEYLOK II USB dongle (a device) and its vendor library (kl2dll32.dll): no dongle is plugged in.
namespace KEYLOKII
{
    /// <summary>
    /// The key that KeyLok3Dongle talks to. It is never present, so the authorize, read and
    /// write calls that follow a present check are never reached; they do nothing.
    /// </summary>
    public static class keylok
    {
        public static void Reset()
        {
        }

        public static bool IsPresent()
        {
            return false;
        }

        public static void AuthorizeRead()
        {
        }

        public static void AuthorizeWrite()
        {
        }

        public static int ReadSerialNo()
        {
            return 0;
        }

        public static void WriteRegister(int register, ushort value)
        {
        }

        public static ushort ReadRegister(int register)
        {
            return 0;
        }
    }
}
