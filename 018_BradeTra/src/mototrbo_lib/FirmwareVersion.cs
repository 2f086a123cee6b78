using System;

namespace mototrbo_lib
{
    /// <summary>
    /// The radio's host software version as the version reply gives it, e.g. "R01.02.03". Empty
    /// until the radio has answered.
    /// </summary>
    public class FirmwareVersion
    {
        public string Version = "";

        public FirmwareVersion()
        {
        }

        public FirmwareVersion(string version)
        {
            Version = version;
        }

        public override string ToString()
        {
            return Version;
        }
    }
}
