using System;
using System.Linq;
using System.Net;
using System.Diagnostics;

namespace MototrboProtocols
{
    public class MototrboNetworkConfig
    {
        private const int DefaultRetryTimeMs = 375;

        /// <summary>
        /// These are shared by all radios in the process. Each call to SetRadioNetworkParams
        /// replaces the values used by every address lookup.
        /// </summary>
        static private int CAINetwork = 0;
        static private int CAIGroupNetwork = 0;

        /// <summary>
        /// Sets the network parameters of this radio.  This allows you to send
        /// personal message to a radio by IP when the IPs are generated from
        /// the subscriber id.  Good examples come from radios that have non-public
        /// IPs, like radios that are docked to a PC.
        /// </summary>
        /// <param name="radioIp">The IP address of the radio that will need to send 
        /// personal messages</param>
        /// <param name="caiNetwork">The network range of the radio according to its
        /// CAI network.  This can be found in the radio's service menu (typically)</param>
        /// <param name="caiGroupNetwork">The group network range of the radio according
        /// to its CAI network.  This can ve found in the radio's service menu (types)</param>
        static public bool SetRadioNetworkParams(IPAddress radioIp, int caiNetwork, int caiGroupNetwork)
        {
            bool goodParams = true;

            // The first octet of the personal network must be 1-126. An out-of-range value leaves
            // the stored value unchanged and makes the method return false.
            if (caiNetwork >= 1 && caiNetwork <= 126)
            {
                CAINetwork = caiNetwork;
            }
            else
            {
                goodParams = false;
            }

            // The group network must fall within the IPv4 multicast first-octet range 225-239.
            if (caiGroupNetwork >= 225 && caiGroupNetwork <= 239)
            {
                CAIGroupNetwork = caiGroupNetwork;
            }
            else
            {
                goodParams = false;
            }

            // Both /8 networks are routed through the radio's IP, so messages to derived addresses
            // reach the radio.
            if (caiNetwork >= 1 && caiNetwork <= 126)
            {
                AddRouteToTable(caiNetwork + ".0.0.0", "255.0.0.0",
                        radioIp.ToString());
            }

            if (caiGroupNetwork >= 225 && caiGroupNetwork <= 239)
            {
                AddRouteToTable(caiGroupNetwork + ".0.0.0", "255.0.0.0", 
                        radioIp.ToString());
            }

            return goodParams;
        }

        /// <summary>
        /// Get the Radio ID from a UDP IP address.
        /// Returns 0 if the IP is not a Radio IP
        /// </summary>
        static public uint GetRadioIdFromAddress(IPAddress address)
        {
            try
            {
                string[] octets = address.ToString().Split('.');
                uint id = 0;
                for (int i = 0; i < 3; i++)
                {
                    id += (uint)(Convert.ToUInt32(octets[3 - i]) * (int)Math.Pow(256, i));
                }
                return id;
            }
            catch
            {
                return 0;   
            }
        }

        /// <summary>
        /// Get the private ipaddress of a radio based on its ID
        /// </summary>
        static public IPAddress GetPrivateIPAddress(uint radioID)
        {
            string s = GetPrivateAddress(radioID);
            return IPAddress.Parse(s);
        }


        static public string GetPrivateAddress(uint radioId)
        {
            // This is the reverse of GetRadioIdFromAddress. With CAINetwork 12, radio ID 66051
            // becomes 12.1.2.3. An ID above 0xFFFFFF spills into the first octet.
            uint val = (uint)IPAddress.HostToNetworkOrder((int)(
                radioId + (CAINetwork * (0x01 << 24))));
            IPAddress address = new IPAddress(val);
            return address.ToString();
        }

        static public string GetGroupAddress(int groupId)
        {
            // Same layout for groups. With CAIGroupNetwork 225, group 5 becomes 225.0.0.5.
            int val = IPAddress.HostToNetworkOrder(groupId +
                        (CAIGroupNetwork * (0x01 << 24)));
            IPAddress address = new IPAddress((uint)val);
            return address.ToString();
        }


        static private void AddRouteToTable(string network, string mask,
            string destinationIp)
        {
            // There is no route command on Unix, and a route there needs root: the administrator
            // adds it (ip route replace <network>/8 via <radio ip>).
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                Console.WriteLine("MototrboNetworkConfig: add the route " + network + " mask " + mask + " via " + destinationIp);
                return;
            }
            // Any existing route for the network is deleted first, so the ADD installs the new
            // gateway.
            Process deleteProcess = Process.Start("route", "DELETE " + network);
            if (deleteProcess != null)
            {
                deleteProcess.WaitForExit();
            }
            Process.Start("route", "ADD " + network + " MASK " + mask + " " +
                destinationIp);
        }


        static public IPAddress GetLocalInterfaceFromRadioIp(IPAddress radioIp)
        {
            byte[] address = radioIp.GetAddressBytes();
            address[address.Length - 1]++;
            return new IPAddress(address);
        }

        static public IPAddress GetRadioIpFromLocalInterface(IPAddress localIp)
        {
            byte[] address = localIp.GetAddressBytes();
            // This is the inverse of GetLocalInterfaceFromRadioIp. A byte of 0 wraps to 255.
            address[address.Length - 1]--;
            return new IPAddress(address);
        }

        static private TimeSpan MessageFlightTime(int dataLen)
        {
            // One frame per 16 bytes, rounded up, plus 8. For example, 40 bytes gives 3 + 8 = 11
            // frames, or 660 ms. 0 bytes still gives 8 frames, or 480 ms.
            int flight = (int)Math.Ceiling(dataLen / 16.0) + 8; //Number if 60ms frames.
            TimeSpan span = new TimeSpan(0, 0, 0, 0, flight * 60);
            return span;
        }

        /// <summary>
        /// Calculates a radio's retry time based on the length of the message you wished to 
        /// send the radio and the size of a message that you're expecting to receive back.
        /// </summary>
        /// <param name="dataMsgLen">The length of the application message to send.</param>
        /// <param name="ackMsgLen">The length of the application response.</param>
        static public TimeSpan RetryRate(int dataMsgLen, int ackMsgLen)
        {
            int unknownTime = 60; //ms.  Some unaccounted for parameter.
            TimeSpan dataTime = MessageFlightTime(dataMsgLen);
            TimeSpan ackTime = MessageFlightTime(ackMsgLen);

            // Example: 40 data bytes and 0 ack bytes give 3*660 + 3*480 + 1500 + 60 + 60 = 5040
            // ms.
            double ms = (3 * dataTime.TotalMilliseconds +
                        3 * ackTime.TotalMilliseconds +
                        1500 /* Radio processing time */ +
                        unknownTime + 60);
            return new TimeSpan(0, 0, 0, 0, (int)ms);
        }
    }
}
