// Stand-in for the radio gateway server: the gateway's side of the TurboVUi messages (013's
// RegisterTypes over 002's object-message socket) on 127.0.0.1, with its radio side typed on
// standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using AsyncSocket;
using DSPUtility;
using mototrbo_lib;
using mototrbo_lib.XCMP;
using MototrboProtocols;
using Shared.GlobalAudioSettings;
using TurboVUi;

namespace GatewayStandIn
{
    /// <summary>
    /// A gateway with one radio channel and a list of subscribers. Each connection is greeted with
    /// ServerConnectMsg; a login with the right password gets LOGIN_REPLY_OK, then the gateway's
    /// name, radio firmware and state, time and every subscriber's status; a wrong one gets
    /// LOGIN_REPLY_INCORRECT_PASSWORD and nothing more. The channel goes to one transmitter at a
    /// time (a console or a subscriber's call); a console's finished stream comes back to every
    /// console as its GWAudioHistoryEventV2. Execute runs the typed radio-side commands.
    /// </summary>
    public class Gateway : IDisposable
    {
        /// <summary>The gateway's name unless given.</summary>
        public const string Name = "Gateway Stand-in";
        public const string Firmware = "R02.10.00";
        public const int MajorVersion = 1, MinorVersion = 0, BuildVersion = 1;
        public const ulong MAC = 0x01EEDDCCBBAA;
        public static readonly User TalkGroup = User.CreateGroupId(1, "Talkgroup 1");

        public const string Help =
@"Commands (<id> is a subscriber's radio id):
  call <id> [seconds]        the subscriber calls the talkgroup: a 1 kHz tone (default 2 s)
  text <id> <text>           the subscriber sends a text
  gps <id> <lat> <lon> <speed>   the subscriber sends a GPS fix (speed in mph)
  emergency <id>             the subscriber raises an emergency
  callalert <id>             the subscriber sends a call alert
  available <id>             the subscriber goes available
  unavailable <id>           the subscriber goes unavailable
  clock <seconds>            the gateway's clock runs that far off (0 puts it right)
  help                       this list
  quit                       stops the stand-in (so does the end of input)";

        readonly TCPAcceptSocket listener;
        readonly Timer pingTimer;
        readonly string password, name;
        readonly TextWriter log;
        readonly List<Client> clients = new List<Client>();
        readonly Dictionary<ulong, UserAvailabilityStructV2> subscribers = new Dictionary<ulong, UserAvailabilityStructV2>();
        readonly Dictionary<ulong, GPSDataMsg> fixes = new Dictionary<ulong, GPSDataMsg>();
        TimeSpan clockOffset = TimeSpan.Zero;
        int lastClientId = 0;
        ushort lastStreamId = 0;

        // The channel: a console transmitting (transmitter) or a subscriber calling (calling).
        Client transmitter;
        AudioID txAid;
        RequestToSendAudioMsg txRequest;
        DateTime txStart;
        int txBytes;
        bool calling;

        class Client
        {
            public SocketConnection Conn;
            public User User;
            public bool LoggedIn;
            public AudioFormatCompression Compression;
            public int UnansweredPings;
        }

        public Gateway(int port, string password, User[] subscriberList, TextWriter log, string name = Name)
        {
            RegisterTypes.Init();
            this.password = password;
            this.name = name;
            this.log = log;
            foreach (User u in subscriberList)
            {
                subscribers[u.id] = new UserAvailabilityStructV2(u) { status = USER_AVAILABILITY_STATUS.AVAILABLE, lastUpdated = DateTime.UtcNow };
            }
            listener = new TCPAcceptSocket(new IPEndPoint(IPAddress.Loopback, port));
            listener.OnSocketAccept += listener_OnSocketAccept;
            pingTimer = new Timer(Ping, null, 5000, 5000);
        }

        public int Port
        {
            get { return listener.LocalEndPoint.Port; }
        }

        DateTime Now
        {
            get { return DateTime.UtcNow + clockOffset; }
        }

        public void Dispose()
        {
            pingTimer.Dispose();
            listener.Close();
            lock (clients)
            {
                foreach (Client c in clients.ToArray()) c.Conn.Socket.Close();
            }
        }

        void listener_OnSocketAccept(TCPAsyncSocket socket)
        {
            Client c = new Client() { Conn = new SocketConnection(socket) };
            c.Conn.OnReceiveMessage += (conn, obj, header) => OnMessage(c, obj, header);
            socket.OnClose += s => OnClose(c);
            lock (clients) clients.Add(c);
            // Sent once the handler listens, so the login cannot arrive before it.
            c.Conn.SendObject(new ServerConnectMsg());
        }

        void OnClose(Client c)
        {
            lock (clients)
            {
                clients.Remove(c);
                if (transmitter == c) transmitter = null;
            }
            if (c.LoggedIn) log.WriteLine("{0} disconnected", c.User.name);
        }

        Client[] LoggedIn()
        {
            lock (clients) return clients.Where(c => c.LoggedIn).ToArray();
        }

        void Broadcast(object msg)
        {
            foreach (Client c in LoggedIn()) c.Conn.SendObject(msg);
        }

        /// <summary>
        /// Every 5 s each console is pinged; one that left three pings unanswered is dropped.
        /// </summary>
        void Ping(object state)
        {
            foreach (Client c in LoggedIn())
            {
                if (++c.UnansweredPings > 3) c.Conn.Socket.Close();
                else c.Conn.SendObject(new PingMsg((ushort)c.UnansweredPings));
            }
        }

        T Stamp<T>(T h, User user) where T : GWHistoryEventV2
        {
            h.timestamp = Now;
            h.user = user;
            h.gatewayMAC = MAC;
            h.gatewayName = name;
            h.gatewayIPAddress = IPAddress.Loopback.ToString();
            return h;
        }

        /// <summary>
        /// The history event of an audio stream from user that began at start and ends now.
        /// </summary>
        GWAudioHistoryEventV2 AudioEvent(User user, DateTime start, AudioID aid, AUDIOEVENT_DIR dir, User toUser)
        {
            GWAudioHistoryEventV2 h = Stamp(new GWAudioHistoryEventV2(), user);
            h.timestamp = start;
            h.audio_id = aid;
            h.audio_dir = dir;
            h.toUser = toUser;
            h.event_elaps = Now - start;
            return h;
        }

        void OnMessage(Client c, object obj, PacketHeader header)
        {
            if (obj is LoginRequest) Login(c, (LoginRequest)obj, header);
            else if (!c.LoggedIn) return;
            else if (obj is PingReplyMsg) c.UnansweredPings = 0;
            else if (obj is RequestToSendAudioMsg) RequestToSend(c, (RequestToSendAudioMsg)obj, header);
            else if (obj is AudioStreamDataMsg)
            {
                AudioStreamDataMsg data = (AudioStreamDataMsg)obj;
                lock (clients) if (transmitter == c && txAid == data.aid && data.data != null) txBytes += data.data.Length;
            }
            else if (obj is AudioStreamEndMsg) EndOfTransmit(c, ((AudioStreamEndMsg)obj).aid);
            else if (obj is SendTextMsgV2)
            {
                SendTextMsgV2 text = (SendTextMsgV2)obj;
                log.WriteLine("text from {0} to {1}: {2}", c.User.name, text.toUser, text.text);
                Broadcast(Stamp(new GWTextHistoryEventV2() { toUser = text.toUser, text = text.text }, c.User));
            }
            else if (obj is ImmediateLocationRequestMsg) LocationRequest(c, ((ImmediateLocationRequestMsg)obj).user);
            else if (obj is SendEmergencyMsg) log.WriteLine("{0} has the radio send an emergency (revert channel {1})", c.User.name, ((SendEmergencyMsg)obj).RevertChan);
            else if (obj is PressButtonMsg) log.WriteLine("{0} sets radio button {1} to state {2}", c.User.name, ((PressButtonMsg)obj).id, (int)((PressButtonMsg)obj).state);
        }

        void Login(Client c, LoginRequest req, PacketHeader header)
        {
            bool ok = req.pass == password;
            User user = User.CreateClientId((ulong)Interlocked.Increment(ref lastClientId), req.user);
            LoginReply reply = new LoginReply(new UserAccount(req.user, "", false),
                ok ? LOGIN_REPLY.LOGIN_REPLY_OK : LOGIN_REPLY.LOGIN_REPLY_INCORRECT_PASSWORD,
                user, 0, MajorVersion, MinorVersion, BuildVersion, RadioConnectionType.None);
            c.Conn.SendObject(reply, header.uid, true);
            log.WriteLine("login {0} from {1} ({2}): {3}", req.user, req.computerName, string.Join(" ", req.ip), reply.response);
            if (!ok) return;

            c.User = user;
            c.Compression = req.receiveAudioCompression;
            c.Conn.SendObject(new GatewayNameMsg(name));
            c.Conn.SendObject(new RadioFirmwareVersMsg(new FirmwareVersion(Firmware)));
            c.Conn.SendObject(new RadioStateChangeMsg(true));
            c.Conn.SendObject(new UpdateGatewayTimeMsg(Now));
            lock (subscribers) c.Conn.SendObject(new UserStatusChangeMsgV2(subscribers.Values.ToArray(), true));
            c.LoggedIn = true;
        }

        void RequestToSend(Client c, RequestToSendAudioMsg req, PacketHeader header)
        {
            bool granted;
            lock (clients)
            {
                granted = transmitter == null && !calling;
                if (granted)
                {
                    transmitter = c;
                    txAid = req.audioId;
                    txRequest = req;
                    txStart = Now;
                    txBytes = 0;
                }
            }
            c.Conn.SendObject(new RequestToSendAudioReplyMsg(granted, (ushort)AudioSettings.SamplesPerSecond, req.audioDir, req.user, req.audioId), header.uid, true);
            log.WriteLine("{0} asks to transmit to {1}: {2}", c.User.name, req.user, granted ? "granted" : "refused, channel busy");
        }

        void EndOfTransmit(Client c, AudioID aid)
        {
            RequestToSendAudioMsg req;
            lock (clients)
            {
                if (transmitter != c || txAid != aid) return;
                transmitter = null;
                req = txRequest;
            }
            AUDIOEVENT_DIR dir = req.audioDir == AUDIO_DIRECTION.INTERCOM ? AUDIOEVENT_DIR.INTERCOM
                : (req.audioDir == AUDIO_DIRECTION.TRANSMIT_RADIO_TO && req.user != null && !req.user.isGroup ? AUDIOEVENT_DIR.TX_PRIVATE : AUDIOEVENT_DIR.TX_GROUP);
            GWAudioHistoryEventV2 h = AudioEvent(c.User, txStart, aid, dir, req.user ?? User.CreateUnknownId());
            log.WriteLine("{0} ended its transmit: {1} bytes in {2:0.0} s", c.User.name, txBytes, h.event_elaps.TotalSeconds);
            Broadcast(h);
        }

        void LocationRequest(Client c, User user)
        {
            GPSDataMsg fix;
            lock (fixes) fixes.TryGetValue(user == null ? 0 : user.id, out fix);
            if (fix == null)
            {
                c.Conn.SendObject(new ImmediateLocationResponseMsg(ImmediateLocationRadioState.Fail, user, 0, 0));
            }
            else
            {
                c.Conn.SendObject(new ImmediateLocationResponseMsg(ImmediateLocationRadioState.Found, fix.User, fix.Lat, fix.Lon));
                c.Conn.SendObject(fix);
            }
            log.WriteLine("{0} asks where {1} is: {2}", c.User.name, user, fix == null ? "no fix known" : fix.Lat + " " + fix.Lon);
        }

        /// <summary>
        /// Runs one typed command (see Help); false for quit.
        /// </summary>
        public bool Execute(string line)
        {
            string[] w = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return true;
            string cmd = w[0].ToLowerInvariant();
            if (cmd == "quit" || cmd == "exit") return false;
            if (cmd == "help")
            {
                log.WriteLine(Help);
                return true;
            }
            if (cmd == "clock" && w.Length == 2)
            {
                clockOffset = TimeSpan.FromSeconds(Number(w[1]));
                Broadcast(new UpdateGatewayTimeMsg(Now));
                log.WriteLine("gateway time is now {0:u}", Now);
                return true;
            }

            UserAvailabilityStructV2 sub = null;
            ulong id;
            if (w.Length > 1 && ulong.TryParse(w[1], out id))
            {
                lock (subscribers) subscribers.TryGetValue(id, out sub);
            }
            if (sub == null)
            {
                log.WriteLine("? {0}  (the second word must be a subscriber's id; help lists the commands)", line.Trim());
                return true;
            }
            User u = sub.user;

            if (cmd == "call") Call(u, w.Length > 2 ? Number(w[2]) : 2);
            else if (cmd == "text" && w.Length > 2)
            {
                string text = string.Join(" ", w.Skip(2));
                Broadcast(new ReceiveTextMsg(u, text, Now));
                Broadcast(Stamp(new GWTextHistoryEventV2() { toUser = User.CreateUnknownId(), text = text }, u));
            }
            else if (cmd == "gps" && w.Length == 5)
            {
                GPSDataMsg fix = new GPSDataMsg() { DateTime = Now, User = u, Lat = (float)Number(w[2]), Lon = (float)Number(w[3]), SpeedMph = (float)Number(w[4]), GatewayName = name, GatewayIPAddress = IPAddress.Loopback.ToString() };
                lock (fixes) fixes[u.id] = fix;
                Broadcast(fix);
                Broadcast(Stamp(new GWGPSHistoryEventV2(Now, u, 0, 0, fix.Lat, fix.Lon, fix.SpeedMph), u));
            }
            else if (cmd == "emergency")
            {
                Broadcast(new EmergencyReceiveMsg(u));
                Broadcast(Stamp(new GWEmergencyHistoryEventV2(), u));
            }
            else if (cmd == "callalert")
            {
                Broadcast(new CallAlertMsg(u));
                Broadcast(Stamp(new GWCallAlertHistoryEventV2() { toUser = User.CreateUnknownId() }, u));
            }
            else if (cmd == "available" || cmd == "unavailable")
            {
                lock (subscribers)
                {
                    sub.status = cmd == "available" ? USER_AVAILABILITY_STATUS.AVAILABLE : USER_AVAILABILITY_STATUS.UNAVAILABLE;
                    sub.lastUpdated = Now;
                }
                Broadcast(new UserStatusChangeMsgV2(sub, true));
            }
            else
            {
                log.WriteLine("? {0}  (help lists the commands)", line.Trim());
                return true;
            }
            log.WriteLine("ok: {0}", line.Trim());
            return true;
        }

        static double Number(string s)
        {
            return double.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Streams a tone from the subscriber to the talkgroup in real time (0.2 s a packet), each
        /// console getting it in the compression its login asked for, then the history event.
        /// </summary>
        void Call(User u, double seconds)
        {
            lock (clients)
            {
                if (transmitter != null || calling)
                {
                    log.WriteLine("channel busy: {0} cannot call now", u);
                    return;
                }
                calling = true;
            }
            ushort streamId = ++lastStreamId;
            AudioID aid = new AudioID(u, streamId, MAC);
            byte[] pcm = AudioUtil.NormToRaw(new WaveGenerator().Create(1000, 0.5f, AudioSettings.SamplesPerSecond, (float)seconds), 16);
            Client[] listeners = LoggedIn();
            DateTime start = Now;

            new Thread(() =>
            {
                foreach (Client c in listeners)
                {
                    PCMAudioFormat format = new PCMAudioFormat((ushort)AudioSettings.SamplesPerSecond, (ushort)AudioSettings.BitsPerSample, c.Compression);
                    c.Conn.SendObject(new AudioStreamBeginMsg(aid, format, AudioStreamType.RX, TalkGroup, u, (uint)TalkGroup.id, 0));
                }
                ushort idx = 0;
                for (int i = 0; i < pcm.Length; i += AudioSettings.BufferSize, idx++)
                {
                    byte[] chunk = pcm.Skip(i).Take(AudioSettings.BufferSize).ToArray();
                    for (int n = 0; n < listeners.Length; n++)
                    {
                        // Each console's stream has its own coder state.
                        AudioID codecId = new AudioID(u.id, streamId, (ulong)n + 1);
                        listeners[n].Conn.SendObject(new AudioStreamDataMsg(aid, idx, ConvertAudio.Encode(codecId, chunk, listeners[n].Compression)));
                    }
                    Thread.Sleep(1000 * AudioSettings.BufferSize / (2 * AudioSettings.SamplesPerSecond));
                }
                foreach (Client c in listeners) c.Conn.SendObject(new AudioStreamEndMsg(aid));

                GWAudioHistoryEventV2 h = AudioEvent(u, start, aid, AUDIOEVENT_DIR.RX_GROUP, TalkGroup);
                h.toGroup = (int)TalkGroup.id;
                Broadcast(h);
                lock (clients) calling = false;
                log.WriteLine("call from {0} ended ({1:0.0} s)", u, h.event_elaps.TotalSeconds);
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// "1201" or "1201:Unit 12" (a radio id and its name).
        /// </summary>
        public static User ParseSubscriber(string s)
        {
            string[] parts = s.Split(new char[] { ':' }, 2);
            return User.CreateRadioId(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MOTOROLA, ulong.Parse(parts[0].Trim()), parts.Length > 1 ? parts[1].Trim() : "");
        }

        /// <summary>
        /// GatewayStandIn [--name <gateway name>] [port] [password] [subscriber ...]: name "Gateway
        /// Stand-in", port 48222, password "password" and subscribers 1001:Unit 1 and 1002:Unit 2
        /// unless given; "@file" reads a file of subscribers, one a line.
        /// </summary>
        static void Main(string[] args)
        {
            int at = Array.IndexOf(args, "--name");
            string name = at >= 0 ? args[at + 1] : Name;
            if (at >= 0) args = args.Take(at).Concat(args.Skip(at + 2)).ToArray();
            int port = args.Length > 0 ? int.Parse(args[0]) : 48222;
            string pass = args.Length > 1 ? args[1] : "password";
            List<string> subs = new List<string>();
            foreach (string a in args.Skip(2))
            {
                if (a.StartsWith("@")) subs.AddRange(File.ReadAllLines(a.Substring(1)).Where(l => l.Trim().Length > 0));
                else subs.Add(a);
            }
            if (subs.Count == 0) subs.AddRange(new string[] { "1001:Unit 1", "1002:Unit 2" });

            User[] list = subs.Select(ParseSubscriber).ToArray();
            using (Gateway gateway = new Gateway(port, pass, list, Console.Out, name))
            {
                Console.WriteLine("Gateway stand-in \"{3}\" on 127.0.0.1:{0}, password \"{1}\", subscribers: {2}", gateway.Port, pass, string.Join(", ", list.Select(u => u.ToString())), name);
                Console.WriteLine(Help);
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    try
                    {
                        if (!gateway.Execute(line)) break;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("? {0}  ({1})", line.Trim(), e.Message);
                    }
                }
            }
        }
    }
}
