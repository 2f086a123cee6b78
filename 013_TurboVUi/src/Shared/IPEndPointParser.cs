using System;
using System.Net;

namespace Shared
{
    public static class IPEndPointParser
    {
        public static IPEndPoint Parse(string str, int defaultPort)
        {
            try
            {
                var strs = str.Split(new char[] { '.' });

                if (strs.Length != 4)
                {
                    throw new Exception("Invalid IPEndpoint format.");
                }

                var strs2 = str.Split(new[] { ':' });

                if (strs2.Length == 1)
                {
                    return new IPEndPoint(IPAddress.Parse(strs2[0]), defaultPort);
                }

                if( strs2.Length == 2 )
                {
                    return new IPEndPoint(IPAddress.Parse(strs2[0]), Convert.ToInt32(strs2[1]));
                }
            }
            catch { }

            // Every failure ends here as the same generic exception, including a bad address, a
            // bad port or more than one colon.
            throw new Exception("Invalid IPEndpoint format");
        }

        public static bool TryParse(string str, int defaultPort, out IPEndPoint endpoint)
        {
            try
            {
                endpoint = Parse(str, defaultPort);

                return true;
            }
            catch { }

            endpoint = null;
            return false;
        }
    }
}
