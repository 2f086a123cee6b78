using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using AsyncSocket;
using mototrbo_lib;
using mototrbo_lib.XCMP;
using Shared.GlobalAudioSettings;

namespace TurboVUi
{
    public delegate void OnConnectDel(TurboVUi_Gateway_Client client, LoginReply reply);
    /// <summary>
    /// trialExpired: the connection ended after the gateway refused the login with
    /// LOGIN_REPLY_TRIAL_EXPIRED.
    /// </summary>
    public delegate void OnDisconnectDel(TurboVUi_Gateway_Client client, bool trialExpired);
    public delegate void OnTransmitStatusChangeDel(TRANSMIT_STATUS_CHANGE status);
    /// <summary>
    /// A message the gateway sent to client, or the user it names (call alert, emergency).
    /// </summary>
    public delegate void OnGatewayMessageDel<T>(TurboVUi_Gateway_Client client, T msg);

    /// <summary>
    /// What became of a transmit request: START when the gateway granted it, DENIED when it
    /// refused it (the channel is busy), STOP when the connection ended during the transmit.
    /// </summary>
    public enum TRANSMIT_STATUS_CHANGE
    {
        START,
        DENIED,
        STOP
    }

    /// <summary>
    /// The console's connection to one radio gateway: the messages of RegisterTypes over 002's
    /// object-message socket. Connect blocks until the login is answered or fails, then raises
    /// OnConnect with the reply. Everything else the gateway sends arrives on the socket's receive
    /// thread and is kept here or raised as an event.
    /// </summary>
    public class TurboVUi_Gateway_Client
    {
        public const int ClientMajorVersion = 1;
        public const int ClientMinorVersion = 0;
        static readonly TimeSpan ConnectTimeout = TimeSpan.FromSeconds(5);
        static readonly TimeSpan LoginTimeout = TimeSpan.FromSeconds(5);

        /// <summary>
        /// The first network card's MAC as the login sends it ("01:02:03:04:05:06"), and as a
        /// number (User.CreateGatewayId's reading, first octet lowest) for this console's audio ids.
        /// </summary>
        static readonly string localMac = string.Join(":", (NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            .Select(n => n.GetPhysicalAddress().GetAddressBytes())
            .FirstOrDefault(b => b.Length == 6) ?? new byte[6]).Select(b => b.ToString("x2")));
        static readonly ulong localMacId = User.CreateGatewayId(new NetworkInfo() { MACAddress = localMac }, "").id;

        public event OnConnectDel OnConnect;
        public event OnDisconnectDel OnDisconnect;
        public event OnGatewayMessageDel<User> OnCallAlert;
        public event OnGatewayMessageDel<User> OnEmergencyReceive;
        public event OnGatewayMessageDel<UserStatusChangeMsgV2> OnUserStatusChange;
        public event OnGatewayMessageDel<AudioStreamBeginMsg> OnAudioStreamBegin;
        public event OnGatewayMessageDel<AudioStreamDataMsg> OnAudioStreamData;
        public event OnGatewayMessageDel<AudioStreamEndMsg> OnAudioStreamEnd;
        public event OnGatewayMessageDel<ReceiveTextMsg> OnReceiveText;
        public event OnGatewayMessageDel<GPSDataMsg> OnGPSData;
        public event OnGatewayMessageDel<ImmediateLocationResponseMsg> OnImmediateLocationResponse;
        public event OnGatewayMessageDel<GWHistoryEventV2> OnHistoryEvent;

        readonly LICENSE_TYPE licenseType;
        string user;
        SocketClient socket;
        readonly ManualResetEvent serverConnected = new ManualResetEvent(false);
        readonly ManualResetEvent loginReplied = new ManualResetEvent(false);
        TimeSpan gatewayTimeOffset = TimeSpan.Zero;
        uint textClientId = 0;

        readonly object txLock = new object();
        AudioID txAid;
        User txUser;
        OnTransmitStatusChangeDel txCallback;
        bool txStarted;
        ushort txIdx;

        public TurboVUi_Gateway_Client(LICENSE_TYPE licenseType, TurboVUiEndPoint host, string user, string password)
        {
            RegisterTypes.Init();
            this.licenseType = licenseType;
            SetLoginInfo(host, user, password);
            LoginReply = new LoginReply() { response = LOGIN_REPLY.LOGIN_REPLY_NOT_CONNECTED };
            GatewayName = "";
            RadioFirmwareVersion = new FirmwareVersion();
            PlayAudio = true;
            AllowTexts = true;
            AllowAudio = true;
        }

        public TurboVUiEndPoint Host { get; private set; }
        public string Password { get; private set; }
        /// <summary>
        /// The last login's reply; NOT_CONNECTED before any login and after a logged-in
        /// connection ends, NO_RESPONSE when the gateway could not be reached or did not answer.
        /// </summary>
        public LoginReply LoginReply { get; private set; }
        public string GatewayName { get; private set; }
        public UInt16 GatewayMajVers { get { return (UInt16)LoginReply.serverMajorVersion; } }
        public UInt16 GatewayMinVers { get { return (UInt16)LoginReply.serverMinorVersion; } }
        public UInt16 GatewayBuildVers { get { return (UInt16)LoginReply.serverBuildVersion; } }
        public bool IsRadioConnected { get; private set; }
        public FirmwareVersion RadioFirmwareVersion { get; private set; }
        /// <summary>
        /// The gateway's clock now (UTC), from the offset of its last time message to this PC's.
        /// </summary>
        public DateTime GatewayTime { get { return DateTime.UtcNow + gatewayTimeOffset; } }
        /// <summary>
        /// False mutes this gateway: read by whoever plays the received audio (the client plays
        /// none itself).
        /// </summary>
        public bool PlayAudio { get; set; }
        /// <summary>
        /// Received texts are raised through OnReceiveText only while this is true.
        /// </summary>
        public bool AllowTexts { get; set; }
        /// <summary>
        /// Received audio streams are raised only while this is true.
        /// </summary>
        public bool AllowAudio { get; set; }

        /// <summary>
        /// Takes effect at the next Connect.
        /// </summary>
        public void SetLoginInfo(TurboVUiEndPoint host, string user, string password)
        {
            Host = host;
            this.user = user;
            Password = password;
        }

        public bool IsConnected()
        {
            LOGIN_REPLY r = LoginReply.response;
            return socket != null && (r == LOGIN_REPLY.LOGIN_REPLY_OK || r == LOGIN_REPLY.LOGIN_REPLY_VIEW_ONLY);
        }

        /// <summary>
        /// Drops any connection, connects to Host and logs in; a refused login closes the
        /// connection again. Returns once the login is answered or timed out, after OnConnect.
        /// </summary>
        public void Connect()
        {
            Disconnect();
            SocketClient sc = new SocketClient();
            ManualResetEvent attempted = new ManualResetEvent(false);
            sc.Socket.OnConnectAttempt += s => attempted.Set();
            sc.OnReceiveMessage += socket_OnReceiveMessage;
            sc.OnDisconnect += socket_OnDisconnect;
            serverConnected.Reset();
            loginReplied.Reset();
            LoginReply = new LoginReply() { response = LOGIN_REPLY.LOGIN_REPLY_NOT_CONNECTED };
            LoginReply reply = new LoginReply() { response = LOGIN_REPLY.LOGIN_REPLY_NO_RESPONSE };
            socket = sc;

            sc.ConnectAsync(Host.Address, Host.Port, ConnectTimeout);
            // The gateway greets a connection with ServerConnectMsg once it listens to it; the
            // login goes after that.
            if (attempted.WaitOne(ConnectTimeout + ConnectTimeout) && sc.Socket.Connected && serverConnected.WaitOne(LoginTimeout))
            {
                string ip = ((IPEndPoint)sc.Socket.Socket.LocalEndPoint).Address.ToString();
                sc.SendObject(new LoginRequest(licenseType, user, Password, Environment.UserName, Environment.MachineName,
                    new string[] { ip }, localMac, ClientMajorVersion, ClientMinorVersion));
                if (loginReplied.WaitOne(LoginTimeout))
                {
                    reply = LoginReply;
                }
            }
            if (socket == sc) LoginReply = reply;
            if (!IsConnected())
            {
                EndSession(sc);
                sc.Close();
            }

            if (OnConnect != null) OnConnect(this, reply);
        }

        /// <summary>
        /// Closes the connection; OnDisconnect follows when it was open (from the receive thread
        /// when that sees the close first).
        /// </summary>
        public void Disconnect()
        {
            SocketClient sc = socket;
            if (sc != null)
            {
                EndSession(sc);
                sc.Close();
            }
        }

        /// <summary>
        /// The id of an audio stream this console sends: its login user, the stream number and
        /// this PC's MAC.
        /// </summary>
        public AudioID GetAudioID(ushort audioStreamId)
        {
            return new AudioID(LoginReply.user, audioStreamId, localMacId);
        }

        /// <summary>
        /// Asks the gateway for the channel. False when not logged in or a transmit is already
        /// running; otherwise the answer comes through statusChange: START (then TransmitData may
        /// send) or DENIED, and STOP if the connection ends during the transmit.
        /// </summary>
        public bool TransmitRequest(AUDIO_DIRECTION dir, User user, ushort audioStreamId, OnTransmitStatusChangeDel statusChange)
        {
            SocketClient sc = socket;
            if (!IsConnected()) return false;
            AudioID aid = GetAudioID(audioStreamId);
            lock (txLock)
            {
                if (txAid != null) return false;
                txAid = aid;
                txUser = user;
                txCallback = statusChange;
                txStarted = false;
                txIdx = 0;
            }
            sc.SendObject(new RequestToSendAudioMsg(dir, user, aid));
            return true;
        }

        /// <summary>
        /// Sends PCM audio (AudioSettings' format) on a granted transmit; ignored otherwise.
        /// </summary>
        public void TransmitData(byte[] data)
        {
            lock (txLock)
            {
                if (txStarted) Send(new AudioStreamDataMsg(txAid, txIdx++, data));
            }
        }

        /// <summary>
        /// Ends the transmit, or gives up its request: the gateway frees the channel on the end
        /// message either way.
        /// </summary>
        public void EndTransmit()
        {
            lock (txLock)
            {
                if (txAid != null) Send(new AudioStreamEndMsg(txAid));
                txAid = null;
                txStarted = false;
            }
        }

        public void SendText(User toUser, string text)
        {
            Send(new SendTextMsgV2(toUser, text, TimeSpan.Zero, ++textClientId));
        }

        /// <summary>
        /// The gateway's radio sends an emergency (on the message's revert channel when one is set).
        /// </summary>
        public void SendEmergency(SendEmergencyMsg msg)
        {
            Send(msg);
        }

        /// <summary>
        /// A programmable button of the gateway's radio goes to the state (pressed or released).
        /// </summary>
        public void PressButton(PUI_ID id, PUI_STATE state)
        {
            Send(new PressButtonMsg(id, state));
        }

        /// <summary>
        /// The answer comes through OnImmediateLocationResponse, with the fix also through
        /// OnGPSData. The one caller passes false for the flag, which ImmediateLocationRequestMsg
        /// has no field for.
        /// </summary>
        public void ImmediateLocationRequest(User user, bool flag)
        {
            Send(new ImmediateLocationRequestMsg(user));
        }

        void Send(object msg)
        {
            SocketClient sc = socket;
            if (sc != null) sc.SendObject(msg);
        }

        void TransmitReply(RequestToSendAudioReplyMsg reply)
        {
            OnTransmitStatusChangeDel callback;
            lock (txLock)
            {
                // An answer to a request that was ended meanwhile needs nothing more.
                if (txAid == null || txAid != reply.audioId) return;
                callback = txCallback;
                if (reply.success)
                {
                    txStarted = true;
                    PCMAudioFormat format = new PCMAudioFormat((ushort)AudioSettings.SamplesPerSecond, (ushort)AudioSettings.BitsPerSample, AudioFormatCompression.NONE);
                    Send(new AudioStreamBeginMsg(txAid, format, AudioStreamType.TX, txUser, LoginReply.user, 0, 0));
                }
                else
                {
                    txAid = null;
                }
            }
            if (callback != null) callback(reply.success ? TRANSMIT_STATUS_CHANGE.START : TRANSMIT_STATUS_CHANGE.DENIED);
        }

        void socket_OnDisconnect(SocketClient sc)
        {
            EndSession(sc);
            if (OnDisconnect != null) OnDisconnect(this, LoginReply.response == LOGIN_REPLY.LOGIN_REPLY_TRIAL_EXPIRED);
        }

        /// <summary>
        /// Once per connection, and only while it is the current one: it stops being current, a
        /// login ends (LoginReply NOT_CONNECTED, a refused one stays) and a transmit stops.
        /// </summary>
        void EndSession(SocketClient sc)
        {
            bool wasLoggedIn = IsConnected();
            if (Interlocked.CompareExchange(ref socket, null, sc) != sc) return;
            if (wasLoggedIn) LoginReply = new LoginReply() { response = LOGIN_REPLY.LOGIN_REPLY_NOT_CONNECTED };

            OnTransmitStatusChangeDel callback = null;
            lock (txLock)
            {
                if (txAid != null) callback = txCallback;
                txAid = null;
                txStarted = false;
            }
            if (callback != null) callback(TRANSMIT_STATUS_CHANGE.STOP);
        }

        void socket_OnReceiveMessage(SocketConnection conn, object obj, PacketHeader header)
        {
            if (conn != socket) return;

            if (obj is ServerConnectMsg) serverConnected.Set();
            else if (obj is LoginReply)
            {
                LoginReply = (LoginReply)obj;
                loginReplied.Set();
            }
            else if (obj is GatewayNameMsg) GatewayName = ((GatewayNameMsg)obj).name;
            else if (obj is RadioFirmwareVersMsg) RadioFirmwareVersion = ((RadioFirmwareVersMsg)obj).version ?? new FirmwareVersion();
            else if (obj is RadioStateChangeMsg) IsRadioConnected = ((RadioStateChangeMsg)obj).connected;
            else if (obj is UpdateGatewayTimeMsg) gatewayTimeOffset = ((UpdateGatewayTimeMsg)obj).dateTime - DateTime.UtcNow;
            else if (obj is PingMsg) conn.SendObject(new PingReplyMsg(((PingMsg)obj).id), header.uid, true);
            else if (obj is RequestToSendAudioReplyMsg) TransmitReply((RequestToSendAudioReplyMsg)obj);
            else if (obj is CallAlertMsg) Raise(OnCallAlert, ((CallAlertMsg)obj).user);
            else if (obj is EmergencyReceiveMsg) Raise(OnEmergencyReceive, ((EmergencyReceiveMsg)obj).user);
            else if (obj is UserStatusChangeMsgV2) Raise(OnUserStatusChange, (UserStatusChangeMsgV2)obj);
            else if (obj is AudioStreamBeginMsg) { if (AllowAudio) Raise(OnAudioStreamBegin, (AudioStreamBeginMsg)obj); }
            else if (obj is AudioStreamDataMsg) { if (AllowAudio) Raise(OnAudioStreamData, (AudioStreamDataMsg)obj); }
            else if (obj is AudioStreamEndMsg) { if (AllowAudio) Raise(OnAudioStreamEnd, (AudioStreamEndMsg)obj); }
            else if (obj is ReceiveTextMsg) { if (AllowTexts) Raise(OnReceiveText, (ReceiveTextMsg)obj); }
            else if (obj is GPSDataMsg) Raise(OnGPSData, (GPSDataMsg)obj);
            else if (obj is ImmediateLocationResponseMsg) Raise(OnImmediateLocationResponse, (ImmediateLocationResponseMsg)obj);
            else if (obj is GWHistoryEventV2) Raise(OnHistoryEvent, (GWHistoryEventV2)obj);
        }

        void Raise<T>(OnGatewayMessageDel<T> handler, T msg)
        {
            if (handler != null) handler(this, msg);
        }
    }
}
