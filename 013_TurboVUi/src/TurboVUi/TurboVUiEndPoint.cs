using System;
using System.Net;
using Shared;

namespace TurboVUi
{
    /// <summary>
    /// Address and TCP port of a gateway; the port defaults to 48222 when a parsed text has none.
    /// </summary>
    public class TurboVUiEndPoint : IPEndPoint
    {
        public const int DefaultPort = 48222;

        public TurboVUiEndPoint(IPAddress address, int port)
            : base(address, port)
        {
        }

        /// <summary>
        /// Parses "a.b.c.d" or "a.b.c.d:port"; anything else throws.
        /// </summary>
        public static TurboVUiEndPoint Parse(string str)
        {
            IPEndPoint ep = IPEndPointParser.Parse(str, DefaultPort);
            return new TurboVUiEndPoint(ep.Address, ep.Port);
        }

        public bool IsEqualTo(TurboVUiEndPoint other)
        {
            return other != null && this.Address.Equals(other.Address) && this.Port == other.Port;
        }
    }
}
