/*
 * Detects which supported hardware dongle is attached and wraps it for the rest of the program.
 * The static constructor creates one UltraproDongle and one KeyLok3Dongle, and every lookup reuses
 * these same two instances. LoadDongle probes UltraPro first and KeyLok3 second, treating a dongle
 * as present when ReadSerialNumber returns a value. It wraps the first hit in a TurboVUiDongle, or
 * returns null when neither answers.
 */
namespace SelvoRix
{
    public static class DetectDongle
    {
        private static UltraproDongle ultraPro;
        private static KeyLok3Dongle keylok3;

        static DetectDongle()
        {
            keylok3 = new KeyLok3Dongle();
            ultraPro = new UltraproDongle();
        }

        public static TurboVUiDongle LoadDongle()
        {
            IDongle d = getDongle();
            if (d != null)
                return new TurboVUiDongle(d);
            else
                return null;
        }

        private static IDongle getDongle()
        {
            // UltraPro takes precedence, so when both dongles are attached KeyLok3 is never
            // probed.
            IDongle d = tryLoadUltraPro();
            if (d == null)
            {
                d = tryLoadKeyLok3();
            }
            return d;
        }

        private static IDongle tryLoadKeyLok3()
        {
            // A null serial number counts as absent; the probe result is not kept, so each call
            // reads the hardware again.
            if (keylok3.ReadSerialNumber().HasValue)
            {
                return keylok3;
            }
            else
                return null;
        }

        private static IDongle tryLoadUltraPro()
        {
            if (ultraPro.ReadSerialNumber().HasValue)
            {
                return ultraPro;
            }
            else
                return null;
        }
    }
}
