using System;
using System.Linq;
using System.Text;
using System.Net;
using AsyncSocket;
using FileLogLib;

namespace MototrboProtocols
{
    public class RegistrationInformation
    {
        public uint radioId;
        public int Priority = 0;
        public DateTime LastSeen;
        public REGISTRATION_STATUS Status;
    }


    /// <summary>
    /// This class represents the ARS service that runs on a Mototrbo 
    /// system.
    /// </summary>
    public class MototrboARS : IDisposable
    {
        private const string ARS_LOG = "ARSLog";

        public event OnRadioAvailableDel OnRadioAvailable;
        public event OnRadioUnavailableDel OnRadioUnavailable;

        private int refreshTime = 1;    /// < The ARS refresh time, in minutes (1-127).
        public int UnregisterUserTimeout = 30;  /// < The amount of time in minutes to wait
        /// before unregistering radios that have not refreshed their registration.

        public int Port { get; private set; }

        private UDPAsyncSocket socket = null;

        public MototrboARS() { }
        /// <summary>
        /// The finalizer and Dispose both end in Disconnect. SuppressFinalize keeps an explicit
        /// Dispose from running it a second time.
        /// </summary>
        ~MototrboARS() { Dispose(); }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Disconnect();
        }

        /// <summary>
        /// Connects to the master Mototrbo repeater for ARS communications
        /// </summary>
        public void Connect(string mototrboip, int port)
        {
            // Any earlier socket is closed first, so its handler is detached before the port is
            // rebound.
            Disconnect();
            lock (this)
            {
                Port = port;
                socket = new UDPAsyncSocket(port);
                socket.OnReceiveData += new OnUDPAsyncSocketReceiveDataDel(socket_OnReceiveData);
            }
        }

        /// <summary>
        /// Disconnects from the master mototrbo repeater
        /// </summary>
        public void Disconnect()
        {
            if (socket != null)
            {
                // Removal works with a new delegate instance because delegates compare equal by
                // target and method.
                socket.OnReceiveData -= new OnUDPAsyncSocketReceiveDataDel(socket_OnReceiveData);
                socket.Dispose();
                socket = null;
            }
        }

        /// <summary>
        /// Our callback function that receives data from the socket
        /// </summary>
        void socket_OnReceiveData(UDPAsyncSocket asyncSocket, byte[] data, IPEndPoint remoteEndPoint, IPAddress interfaceIP)
        {
            // The sender's ID comes from its source IP, so the radio must use an address built by
            // GetPrivateAddress.
            uint radioId = MototrboNetworkConfig.GetRadioIdFromAddress(remoteEndPoint.Address);
            ARSProtocolMessage msg = new ARSProtocolMessage(data);

            // Messages that do not parse, with a Size of 0, are ignored.
            if (msg.Size == 0)
            {
                return;
            }

            if (msg.Header.Ctrl && msg.Header.PDU_Type == 0x00)
            {
                Console.WriteLine("ARS Register: " + radioId);
                FileLog.Debug(ARS_LOG, "ARS.Register: " + radioId);
                // Registration is acknowledged before subscribers are notified. The ack carries
                // the refresh time.
                SendRegAck(remoteEndPoint);
                ChangeStatus(radioId, REGISTRATION_STATUS.AVAILABLE);
            }
            else if (msg.Header.Ctrl && msg.Header.PDU_Type == 0x01)
            {
                Console.WriteLine("ARS Deregister: " + radioId);
                FileLog.Debug(ARS_LOG, "ARS.Deregister: " + radioId);
                SendRegAck(remoteEndPoint);
                ChangeStatus(radioId, REGISTRATION_STATUS.UNAVAILABLE);
            }
            else if (msg.Header.Ctrl && msg.Header.PDU_Type == 0x0F)
            {
                // A clear Ack bit in the reply counts as a positive answer and marks the radio
                // available. A set bit marks it unavailable.
                bool ack = !msg.Header.Ack;
                FileLog.Debug(ARS_LOG, "ARS.Ack: " + radioId + ",  " + ack);
                if (ack)
                    ChangeStatus(radioId, REGISTRATION_STATUS.AVAILABLE);
                else
                    ChangeStatus(radioId, REGISTRATION_STATUS.UNAVAILABLE);
            }
        }

        /// <summary>
        /// Query a specific radio to see if its still registered in the system
        /// </summary>
        /// <param name="radioId"></param>
        public void QueryRadioId(uint radioId)
        {
            // UDC + Ctrl + Pri + Ack = 0xD4
            ARSProtocolMessage p = new ARSProtocolMessage()
            {
                Header = { PDU_Type = 0x04, Ctrl = true, Pri = true, Ack = true, Ext = false }
            };
            byte[] b = p.GetBytes();

            // The query goes to the radio's derived private address on the same port the service
            // listens on. Connect must have been called first, or socket is null.
            IPEndPoint end = new IPEndPoint(
                IPAddress.Parse(MototrboNetworkConfig.GetPrivateAddress(radioId)), Port);
            // Sends take the same lock as Connect, so the socket is not swapped mid-send.
            lock (this)
            {
                socket.SendAsync(b, end);
            }
        }

        /// <summary>
        /// Change the registration status of a radio
        /// </summary>
        void ChangeStatus(uint radioId, REGISTRATION_STATUS status)
        {
            // Any status other than AVAILABLE or UNAVAILABLE raises no event.
            if (status == REGISTRATION_STATUS.AVAILABLE)
            {
                if (OnRadioAvailable != null) OnRadioAvailable(radioId);
            }
            else if (status == REGISTRATION_STATUS.UNAVAILABLE)
            {
                if (OnRadioUnavailable != null) OnRadioUnavailable(radioId);
            }
        }

        /// <summary>
        /// Build the ACK portion of the ARS response message.
        /// </summary>
        void SendRegAck(IPEndPoint endPoint)
        {
            // The single extension byte carries refreshTime. It tells the radio how often to
            // re-register.
            ARSProtocolMessage p = new ARSProtocolMessage()
            {
                Header = { PDU_Type = 0x0F, Ctrl = true, Pri = true,
                            Ack = false, Ext = true }, ExtHeaders = { (byte)refreshTime }
            };
            byte[] b = p.GetBytes();
            lock (this)
            {
                socket.SendAsync(b, endPoint);
            }
        }

        /// <summary>
        ///The ARS refresh time, in minutes (1-127).
        ///This determines how often a radio must re-register.
        /// </summary>
        public int RefreshTime
        {
            get { return refreshTime; }
            set
            {
                // The value is clamped to 0-127 so it always fits in the single extension byte.
                // Note that 0 is accepted even though the documented range starts at 1.
                if (value < 0) value = 0;
                if (value > 127) value = 127;
                refreshTime = value;
            }
        }
    }
}
