/*
 * Holds proxy settings: a ProxyMode that defaults to SystemDefault, plus an address and
 * credentials for a custom proxy.
 */
using System;
using TurboVUi;
using CustomSerializer;

namespace SelvoRix
{
    [Serializable]
    public class ProxySettings
    {
        public ProxyMode ProxyMode = SelvoRix.ProxyMode.SystemDefault;
        public string CustomProxyAddress = "";
        public string CustomProxyUser = "";
        public string CustomProxyPass = "";
    }
}
