/*
 * Wraps one gateway client and manages connecting it to a primary or a secondary endpoint with
 * failover. Connect hands the attempt to a background call that picks the endpoint by
 * PrimarySecondary. In Auto mode, the connect-reply handler retries once on the secondary when a
 * login fails. A 4-second timer runs the primary poller only while the client is in Auto mode and
 * connected on the secondary. When the poller succeeds, the client is disconnected so that the
 * next Connect starts on the primary. Changing the endpoints, user, mode or AllowToConnect also
 * disconnects the client.
 */
using System;
using System.Timers;
using System.Windows.Forms;
using FileLogLib;
using TurboVUi;

namespace SelvoRix
{
    public class ClientHolder : IDisposable
    {
        /// <summary>
        /// Probes the primary endpoint while the client sits on the secondary; its success event
        /// drives the switch back.
        /// </summary>
        private ClientConnectionPoller primaryPoller;

        public TurboVUi_Gateway_Client Client { get; private set; }
        public DateTime ConnectStartTime { get; private set; }
        public int Order { get; private set; }

        /// <summary>
        /// Checked by Connect; clearing it through AllowToConnect also disconnects the client.
        /// </summary>
        bool allowToConnect = false;
        /// <summary>
        /// Set by Connect and cleared by the connect-reply handler once no further failover attempt
        /// follows; IsConnecting also ignores it after 10 seconds.
        /// </summary>
        bool isConnecting = false;
        /// <summary>
        /// True only from a successful login reply until the next disconnect, so only disconnects
        /// after a real login get logged.
        /// </summary>
        bool hasConnected = false;
        /// <summary>
        /// MinValue makes GetLastConnectAttempt enormous before any attempt, so IsConnecting stays
        /// false.
        /// </summary>
        DateTime lastConnectionAttemptTime = DateTime.MinValue;
        TurboVUiEndPoint addr = null;
        TurboVUiEndPoint secondaryAddr = null;
        string user = "";
        string pass = "";
        ConnectionPriSecEnum priSec = ConnectionPriSecEnum.Auto;

        /// <summary>
        /// Every tick re-evaluates whether the primary poller should run.
        /// </summary>
        System.Timers.Timer updatePollerTimer = new System.Timers.Timer(4 * 1000);

        /// <summary>
        /// Both addresses are required. The client starts on the primary, and nothing connects
        /// until AllowToConnect is true and Connect is called.
        /// </summary>
        public ClientHolder(TurboVUiEndPoint addr, TurboVUiEndPoint secondaryAddr, string user, string pass, int order)
        {
            if (addr == null) throw new ArgumentNullException("addr");
            if (secondaryAddr == null) throw new ArgumentNullException("secondaryAddr");

            this.addr = addr;
            this.secondaryAddr = secondaryAddr;
            this.user = user;
            this.pass = pass;
            Client = new TurboVUi_Gateway_Client(LICENSE_TYPE.LICENSE_TYPE_DISPATCHER, addr, user, pass);
            Client.OnConnect += Client_OnConnect;
            Client.OnDisconnect += Client_OnDisconnect;
            primaryPoller = new ClientConnectionPoller(addr, user, pass, TimeSpan.FromMinutes(.2), TimeSpan.FromSeconds(4));
            primaryPoller.OnConnectionSuccessfull += primaryPoller_OnConnectionSuccessfull;
            // Going through the property also calls Disconnect on the new client.
            AllowToConnect = false;
            Order = order;
            updatePollerTimer.Elapsed += updatePollerTimer_Elapsed;
            updatePollerTimer.Enabled = true;
        }

        ~ClientHolder()
        {
            Dispose();
        }

        /// <summary>
        /// Only detaches the client event handlers; suppressing finalization first keeps the
        /// finalizer from repeating this after an explicit call.
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
            if (Client == null)
                return;
            Client.OnConnect -= Client_OnConnect;
            Client.OnDisconnect -= Client_OnDisconnect;
        }
        void updatePollerTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // All four conditions must hold: Auto mode, a real secondary, the client pointed at
            // the secondary, and a live connection; for example, while connected on the primary
            // the poller is off.
            primaryPoller.Enabled = PrimarySecondary == ConnectionPriSecEnum.Auto && HasSecondaryAddress && Client.Host == secondaryAddr && Client.IsConnected();
        }

        void primaryPoller_OnConnectionSuccessfull()
        {
            // The disconnect relies on ConnectAsync choosing the primary in Auto mode on the next
            // Connect.
            if (PrimarySecondary == ConnectionPriSecEnum.Auto && Client.Host == secondaryAddr)
            {
                //disconnect always for primary as the swap back seems to be unreliable
                Client.Disconnect();
            }
        }

        /// <summary>
        /// The user is kept. The disconnect makes the next Connect use the new endpoints and
        /// password.
        /// </summary>
        public void SetConnectionParams(TurboVUiEndPoint addr, TurboVUiEndPoint secondaryAddr, string password)
        {
            if (addr == null) throw new ArgumentNullException("addr");
            if (secondaryAddr == null) throw new ArgumentNullException("secondaryAddr");

            this.addr = addr;
            this.secondaryAddr = secondaryAddr;
            this.pass = password;
            primaryPoller.SetConnectionParams(addr, User, password);
            Client.Disconnect();
        }
        public ConnectionPriSecEnum PrimarySecondary { get { return priSec; } set { priSec = value; Client.Disconnect(); } }
        public string User { get { return user; } set { user = value; Client.Disconnect(); primaryPoller.SetConnectionParams(addr, user, pass); } }
        public string Password { get { return pass; } }
        public TurboVUiEndPoint Addr { get { return addr; } }
        public TurboVUiEndPoint SecondaryAddr { get { return secondaryAddr; } }
        public bool HasSecondaryAddress { get { return secondaryAddr != null && secondaryAddr.Address.ToString() != "0.0.0.0"; } }
        public bool AllowToConnect { get { return allowToConnect; } set { allowToConnect = value; if (!value) { Client.Disconnect(); } } }




        /// <summary>
        /// Returns at once; the timestamp and flag are set before the background attempt, so
        /// IsConnecting reports true right away.
        /// </summary>
        public void Connect()
        {
            if (AllowToConnect)
            {
                lastConnectionAttemptTime = DateTime.UtcNow;
                isConnecting = true;
                new MethodInvoker(ConnectAsync).BeginInvoke(null, null);
            }
        }

        private void ConnectAsync()
        {
            // The secondary is used only in a mode other than Auto or Primary, and only when a
            // real secondary exists.
            if (PrimarySecondary == ConnectionPriSecEnum.Auto || PrimarySecondary == ConnectionPriSecEnum.Primary || !HasSecondaryAddress)
            {
                Console.WriteLine("Client Connect attempt on Primary: " + Client.Host);
                Client.SetLoginInfo(addr, User, Password);
            }
            else
            {
                Console.WriteLine("Client Connect attempt on Secondary: " + Client.Host);
                Client.SetLoginInfo(secondaryAddr, User, Password);
            }

            Client.Connect();
        }
        private void Client_OnConnect(TurboVUi_Gateway_Client client, LoginReply reply)
        {

            // A view-only login counts as connected.
            hasConnected = (reply.response == LOGIN_REPLY.LOGIN_REPLY_OK || reply.response == LOGIN_REPLY.LOGIN_REPLY_VIEW_ONLY);

            if (hasConnected)
            {

                string msg = string.Format("({0})  Gateway Connect Status: {1}  Vers={2}.{3}.{4}",
                    client.Host, reply.response, reply.serverMajorVersion, reply.serverMinorVersion, reply.serverBuildVersion);
                FileLog.Debug(msg);
                Console.WriteLine(msg);

                ConnectStartTime = DateTime.UtcNow;
            }
            // If the primary rejects the login, the secondary is tried; if the secondary then
            // rejects it, the host equals the secondary, so isConnecting is cleared.
            if (PrimarySecondary == ConnectionPriSecEnum.Auto && !hasConnected && HasSecondaryAddress && client.Host != SecondaryAddr)
            {
                Client.SetLoginInfo(secondaryAddr, User, Password);
                Console.WriteLine("Client Connect attempt on Secondary: " + Client.Host);
                Client.Connect();

            }
            else
            {
                isConnecting = false;
            }



        }
        void Client_OnDisconnect(TurboVUi_Gateway_Client client, bool trialExpired)
        {
            if (hasConnected)
            {
                hasConnected = false;
                TimeSpan ts = DateTime.UtcNow.Subtract(ConnectStartTime); //if connect start == datetime.min then the app has been running for a crazy long time...
                string dbg = string.Format("({0})  Gateway Disconnected: {1}", client.Host, ts);
                FileLog.Debug(dbg);
                Console.WriteLine(dbg);
            }
        }

        public TimeSpan GetLastConnectAttempt()
        {
            return DateTime.UtcNow.Subtract(lastConnectionAttemptTime);
        }
        /// <summary>
        /// Example: an attempt 12 seconds ago with no reply gives false.
        /// </summary>
        public bool IsConnecting()
        {
            return isConnecting && GetLastConnectAttempt().TotalSeconds <= 10; //didnt hear from gateway so not connecting
        }
        public bool IsConnected()
        {
            return Client.IsConnected();
        }
    }
}
