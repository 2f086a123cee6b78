/*
 * Probes the route to a host in the background and logs the result. Pings are sent with TTL 1 to
 * 20, and the last reply that either reached the host or expired at a router is kept. The log then
 * records success, the address of the last hop that answered, or that no hop answered.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.Remoting.Messaging;
using FileLogLib;

namespace SelvoRix
{
    internal class LogTraceRoute
    {
        private const int TTL_COUNT = 20;

        private delegate void SendPingsAsyncDel(String ip);
        private const int PING_TIMEOUT_MS = 100;

        private PingReply[] pingReplys;
        private string addr = "";

        private const int PING_PACKET_SIZE = 2;

        public LogTraceRoute(String addr)
        {
            // Keeps only the text before the first colon, so a "host:port" value pings just the
            // host.
            if (addr.Contains(":"))
            {
                this.addr = addr.Split(':')[0];                
            }
            else
            {
                this.addr = addr;
            }
        }

        public void BeginAsync()
        {
            // Returns at once; the probe runs on a thread-pool thread and reports only through the
            // log.
            new SendPingsAsyncDel(SendPingsAsync).BeginInvoke(addr, null, null);
        }

        // This method takes as its first parameter the target to ping. ICMP echo requests with increasing TTL are then sent to the destination.
        private void SendPingsAsync(String ip)
        {
            pingReplys = new PingReply[TTL_COUNT];
            Ping pingSender = new Ping();

            PingReply lastCleanReply = null;

            try
            {
                // The loop does not stop on success and always sends all 20 pings. Once the host
                // answers, each later success replaces the kept reply.
                for (int ttl = 1; ttl <= TTL_COUNT; ttl++)
                {
                    // Each ping waits 100 ms, carries a 2-byte zero payload and has fragmentation
                    // disabled. Timed-out hops don't replace the kept reply.
                    PingReply reply = pingSender.Send(ip, PING_TIMEOUT_MS, new byte[PING_PACKET_SIZE], new PingOptions(ttl, true));
                    if (reply.Status == IPStatus.TtlExpired || reply.Status == IPStatus.Success)
                    {
                        lastCleanReply = reply;
                    }

                    
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop early, yet whichever reply was already kept is still
                // logged below.
                FileLog.Error("TracerRoute: Failed to send ping. \n " + ex.ToString()); 
            }

            if (lastCleanReply == null)
            {
                FileLog.Error("TracerRoute: Reply is null");
            }
            else if (lastCleanReply.Status == IPStatus.Success)
            {
                FileLog.Debug("TracerRoute: Success pinging destination " + addr);
            }
            else if (lastCleanReply.Status == IPStatus.TtlExpired)
            {
                FileLog.Error("TracerRoute: Last hop recorded at " + lastCleanReply.Address.ToString());
            }
        }

        private void SendPing(Ping pingSender, string ip, int ttl)
        {
            
        }
    }
}
