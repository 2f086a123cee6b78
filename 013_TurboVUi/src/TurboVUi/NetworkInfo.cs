using System;

namespace TurboVUi
{
    /// <summary>
    /// The network identity of a gateway or interface unit. MACAddress is written as hex octets
    /// separated by ':', e.g. "01:02:03:04:05:06".
    /// </summary>
    [Serializable]
    public class NetworkInfo
    {
        public string MACAddress = "";

        public NetworkInfo() { }
    }

    /// <summary>
    /// The gateway's settings as GetServerSettingsMsg carries them.
    /// </summary>
    [Serializable]
    public class SERVER_SETTINGS
    {
        public SERVER_SETTINGS() { }
    }
}
