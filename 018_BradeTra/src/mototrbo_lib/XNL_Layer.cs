/*
 * Connects to a radio over TCP port 8002, carries out the XNL login handshake, then sends and
 * receives XCMP messages framed with a two-byte big-endian length prefix. A five-second timer
 * reconnects when the socket is down, or sends a keep-alive and closes the link after 8 seconds
 * without an ack. Received frames are split out of recvStream and queued to ManagedThreadPool,
 * where ProcessXNLPacket acks data messages, advances the handshake and stores replies and
 * broadcasts by transaction id. Senders block in WaitForAck and SendXCMPPacket polling ackHash and
 * replyHash, which those worker items fill, while a twenty-second timer prunes stale entries.
 * OnRadioConnect and OnRadioDisconnect fire only when IsReady changes.
 */
using System;
using System.Net;
using System.Threading;
using System.Text;
using System.Collections.Generic;
using ValneTia.Common.ExtensionMethods;
using System.Net.Sockets;
using mototrbo_lib.XCMP;
using ThreadManagerLib;
using FileLogLib;

namespace mototrbo_lib
{
    public class XNL_Layer : IDisposable
    {
        /// <summary>
        /// Passed to TEA.Encipher when building the device connection request, so the radio's
        /// acceptance of the login depends on this value.
        /// </summary>
        public static String LicenseKey = "YOUR_XNL_LICENSE_KEY";
        private String ip_addy;
        public event DelBroadcast OnBroadcast;
        public event OnRadioConnectDel OnRadioConnect;
        public event OnRadioDisconnectDel OnRadioDisconnect;
        bool IsRunning = false;
        /// <summary>
        /// Last readiness value reported by CheckConnectionStatus; kept so the connect and
        /// disconnect events fire only on a change.
        /// </summary>
        private Boolean isReady = false;
        private Timer removeOldPacketsTimer;
        private Timer connectSocketTimer;

        AsyncSocket.TCPAsyncSocket socket = null;
        AsyncSocket.LinkedListStream recvStream = null;

        /// <summary>
        /// High byte of every non-broadcast transaction id, taken from a successful device
        /// connection reply; transId supplies the low byte.
        /// </summary>
        private Byte transIdBase = 0;
        private Byte transId = 0;
        /// <summary>
        /// Addresses assigned in the connection reply; once authorized, SendXNLPacket stamps every
        /// outgoing packet with them.
        /// </summary>
        private UInt16 XNLClientAddr = 0;
        private UInt16 XNLRadioAddr = 0;
        /// <summary>
        /// Both must be true, with a connected socket, for IsReady; authorized is set by the
        /// connection reply and Complete after device init finishes, and Disconnect clears both.
        /// </summary>
        bool authorized = false;
        bool Complete = false;

        /// <summary>
        /// Transaction id to ack state: ResetAck stores false when a data message is sent and
        /// RegisterAck stores true when its ack arrives; WaitForAck polls it.
        /// </summary>
        Dictionary<UInt16, bool> ackHash = new Dictionary<UInt16, bool>();
        /// <summary>
        /// Replies and broadcasts received, keyed by transaction id, which SendXCMPPacket polls
        /// for; RemoveOldPackets drops entries 10 seconds old.
        /// </summary>
        Dictionary<UInt16, XNLPacket_XCMP> replyHash = new Dictionary<UInt16, XNLPacket_XCMP>();
        Dictionary<UInt16, XNLPacket_XCMP> broadcastHash = new Dictionary<UInt16, XNLPacket_XCMP>();
        /// <summary>
        /// Cycles 1..7 then 0 and is written into each outgoing XCMP packet's XNL_Flags.
        /// </summary>
        private int flagCounter = 0;
        /// <summary>
        /// Updated only when WaitForAck sees an ack; the keep-alive in ConnectSocket closes the
        /// socket once this is 8 seconds old.
        /// </summary>
        private DateTime lastSeenAck = DateTime.Now;
        public FirmwareVersion firmwareVersion = new FirmwareVersion();
        public DeviceDescriptor DeviceDescriptor = new DeviceDescriptor();

        // Test (Testing)
        private Thread testCallThread = null;
        private bool testEnabled = false;

        // Test Logging Variables (for debugging)
        int c = 0;

        public XNL_Layer(String ip)
        {
            try
            {
                recvStream = new AsyncSocket.LinkedListStream();
                // This socket has no event handlers; the first ConnectSocket tick, which runs at
                // once, finds it unconnected and replaces it with a wired-up one.
                socket = new AsyncSocket.TCPAsyncSocket(10000, recvStream);
                IsRunning = true;
                ip_addy = ip;
                // Due time 0 runs the first reconnect at once, then every 5 seconds; the prune
                // timer runs every 20 seconds.
                connectSocketTimer = new Timer(new TimerCallback(ConnectSocket), null, 0, 5000);
                removeOldPacketsTimer = new Timer(new TimerCallback(RemoveOldPackets), null, 0, 20000);
            }
            catch (Exception)
            {
            }
        }

        ~XNL_Layer()
        {
            this.Dispose();
        }

        public void Dispose()
        {
            // Clearing IsRunning makes any timer callback or test loop still running return early
            // instead of touching the socket.
            GC.SuppressFinalize(this);
            IsRunning = false;
            if (connectSocketTimer != null) connectSocketTimer.Dispose();
            if (removeOldPacketsTimer != null) removeOldPacketsTimer.Dispose();
            this.Disconnect();
        }

        public void EnableTest(bool enabled, int callWaitMin, int callWaitMax, int callLenMin, int callLenMax)
        {
            // Stops a running test loop first by clearing its flag and waiting for it to exit, so
            // at most one test thread runs.
            if (testCallThread != null)
            {
                testEnabled = false;
                testCallThread.Join();
                testCallThread = null;
            }

            // Random.Next(min, max) throws when min exceeds max, so callers need callWaitMin <=
            // callWaitMax and callLenMin <= callLenMax.
            if (enabled && callWaitMax > 0 && callLenMax > 0)
            {
                testEnabled = true;
                testCallWaitMin = callWaitMin;
                testCallWaitMax = callWaitMax;
                testCallLenMin = callLenMin;
                testCallLenMax = callLenMax;
                testCallThread = new Thread(new ThreadStart(RunTest));
                testCallThread.IsBackground = true;
                testCallThread.Start();
            }
        }

        private int testCallWaitMin;
        private int testCallWaitMax;
        private int testCallLenMin;
        private int testCallLenMax;

        /// <summary>
        /// Raises fake group call broadcasts through OnBroadcast while the radio is ready: each
        /// cycle picks one remote address, waits a random gap, raises call-in-progress, waits a
        /// random call length, then raises call-ended for the same address.
        /// </summary>
        private void RunTest()
        {
            Random rand = new Random();
            while (IsRunning && testEnabled)
            {
                if (isReady)
                {
                    /* Call Start */
                    RemoteAddressStruct remoteAddr = GetRandomRemoteAddressStruct(rand);
                    Thread.Sleep(rand.Next(testCallWaitMin, testCallWaitMax));
                    XCMP_CallControlBrdcst messageCallStart = new XCMP_CallControlBrdcst(null);
                    messageCallStart.CallState = XCMP_CALLCTRL_CALLSTATE.CALL_IN_PROGRESS;
                    messageCallStart.CallType = XCMP_CALLCTRL_CALLTYPE.GROUP_CALL;
                    messageCallStart.GroupIds = new UInt32[1];
                    messageCallStart.GroupIdSize = 1;
                    messageCallStart.remoteAddr = remoteAddr;
                    messageCallStart.XCMP_MessageType = XCMP_MESSAGE_TYPE.XCMP_BROADCAST_MESSAGE;
                    messageCallStart.XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_CALLCTRL;
                    messageCallStart.XNL_Opcode = XNL_OPCODE.XNL_DATA_MSG;
                    // Raised on a pool thread via TestCallback, the same path a subscriber sees
                    // for real broadcasts, so the loop keeps timing while handlers run.
                    ManagedThreadPool.QueueUserWorkItem(TestCallback, messageCallStart, "XNL_Layer_TestThread", TimeSpan.FromSeconds(10));

                    Thread.Sleep(rand.Next(testCallLenMin, testCallLenMax));

                    /* Call End */
                    XCMP_CallControlBrdcst messageCallEnd = new XCMP_CallControlBrdcst(null);
                    messageCallEnd.CallState = XCMP_CALLCTRL_CALLSTATE.CALL_ENDED;
                    messageCallEnd.CallType = XCMP_CALLCTRL_CALLTYPE.GROUP_CALL;
                    messageCallEnd.GroupIds = new UInt32[1];
                    messageCallEnd.GroupIdSize = 1;
                    messageCallEnd.remoteAddr = remoteAddr;
                    messageCallEnd.XCMP_MessageType = XCMP_MESSAGE_TYPE.XCMP_BROADCAST_MESSAGE;
                    messageCallEnd.XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_CALLCTRL;
                    messageCallEnd.XNL_Opcode = XNL_OPCODE.XNL_DATA_MSG;
                    ManagedThreadPool.QueueUserWorkItem(TestCallback, messageCallEnd, "XNL_Layer_TestThread", TimeSpan.FromSeconds(10));
                }
            }
        }

        private RemoteAddressStruct GetRandomRemoteAddressStruct(Random rand)
        {
            // rand.Next(0, 2) yields 0 or 1, giving an even chance of either address type; ids
            // range 0 to 499.
            int randIdMdc = rand.Next(0, 2);
            Byte randType = 3;
            int randId = rand.Next(0, 500);
            RemoteAddressStruct remoteAddr = new RemoteAddressStruct(
                (randIdMdc == 0) ? XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MOTOTRBO_ID : XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MDC_ID,
                randType,
                (UInt32)randId);
            return remoteAddr;
        }

        /// <summary>
        /// Does nothing after Dispose, so queued test broadcasts that run late are dropped.
        /// </summary>
        private void TestCallback(object state)
        {
            XNLPacket_XCMP packet = (XNLPacket_XCMP)state;
            if (IsRunning)
            {
                if (OnBroadcast != null)
                {
                    OnBroadcast(this, packet);
                }
            }
        }

        public void Disconnect()
        {
            // Unhooking the handlers first keeps late callbacks from the old socket from feeding
            // data into this layer.
            if (socket != null)
            {
                socket.OnReceiveData -= socket_OnReceiveData;
                socket.OnConnectAttempt -= socket_OnConnectAttempt;
                socket.Dispose();
            }
            // Clearing these makes IsReady false, so the next CheckConnectionStatus reports a
            // disconnect and SendXCMPPacket returns null until the handshake runs again.
            authorized = false;
            Complete = false;
        }

        public string RadioIP
        {
            get { return this.ip_addy; }
            set
            {
                // Setting the same address does nothing; a new one drops the link so the next
                // ConnectSocket tick can connect to it.
                if (this.ip_addy != value)
                {
                    this.ip_addy = value;
                    FileLog.Debug("XNL_LAYER: Connect(), Force Closing");
                    this.Disconnect();
                }
            }
        }

        /// <summary>
        /// Timer callback every 5 seconds: if unconnected, it builds a new stream and socket and
        /// starts a connect; if connected, it sends a keep-alive and checks ack age; either way it
        /// re-evaluates readiness.
        /// </summary>
        private void ConnectSocket(object state)
        {
            if (!IsRunning) return;
            if (!socket.Connected)
            {
                if (ip_addy != null)
                {
                    try
                    {
                        // Locked because GetNextPacket reads the same stream on the receive
                        // callback; leftover partial frames from the old link would corrupt
                        // framing.
                        lock (recvStream)
                        {
                            recvStream.Clear();
                        }
                        if (socket != null)
                        {
                            socket.Dispose();
                        }
                        Disconnect();
                        recvStream = new AsyncSocket.LinkedListStream();
                        socket = new AsyncSocket.TCPAsyncSocket(10000, recvStream);
                        socket.OnReceiveData += socket_OnReceiveData;
                        socket.OnConnectAttempt += socket_OnConnectAttempt;
                        FileLog.Debug("XNL_LAYER: Connecting to radio " + this.ip_addy);
                        Console.WriteLine("XNL_LAYER: Connecting to radio " + this.ip_addy);
                        // Asynchronous with a 4-second limit, below the 5-second timer period, so
                        // attempts normally do not overlap; the result arrives in
                        // socket_OnConnectAttempt.
                        socket.ConnectAsync(IPAddress.Parse(this.ip_addy), 8002, TimeSpan.FromSeconds(4));
                    }
                    catch (System.Net.Sockets.SocketException e)
                    {
                        if (e.ErrorCode == 10056)
                        {
                            // socket in use, our BeginConnect call is being double called, skipping.
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else
            {
                // Keep-alive: SendXCMPPacket returns null without sending until the handshake
                // completes, and when it does send, a received ack refreshes lastSeenAck.
                XNLPacket_XCMP pVersion = new XNLPacket_XCMP();
                this.SendXCMPPacket(pVersion);
                // Example: last ack at 0 s, ticks at 5 s and 10 s; at 10 s the age is 10 >= 8, so
                // the socket is closed and the following tick reconnects.
                if (DateTime.Now.Subtract(lastSeenAck).TotalSeconds >= 8)
                {
                    FileLog.Debug("XNL_LAYER: Closing because of no response.");
                    socket.Close();
                }
            }
            CheckConnectionStatus();
        }

        void socket_OnConnectAttempt(AsyncSocket.TCPAsyncSocket asyncSocket)
        {
            if (asyncSocket.Connected)
            {
                FileLog.Debug("XNL_LAYER: Radio Connected");
            }
        }

        public Byte GetBaseId()
        {
            return transIdBase;
        }

        /// <summary>
        /// Drops replies and broadcasts 10 seconds old or more, and any stamped in the future such
        /// as after a clock change, so the dictionaries do not grow; keys are collected first
        /// because a Dictionary cannot be modified while enumerated.
        /// </summary>
        void RemoveOldPackets(Object state)
        {
            int secTimeout = 10;
            try
            {
                // Remove old XCMP Reply packets
                lock (replyHash)
                {
                    List<UInt16> removeList = new List<UInt16>();
                    foreach (UInt16 key in replyHash.Keys)
                    {
                        XNLPacket_XCMP value = replyHash[key];
                        if (value != null)
                        {
                            double secondsOld = DateTime.Now.Subtract(value.PacketCreated).TotalSeconds;
                            if (secondsOld >= secTimeout || secondsOld < 0)
                            {
                                removeList.Add(key);
                            }
                        }
                        else { }
                    }
                    foreach (UInt16 key in removeList)
                    {
                        replyHash.Remove(key);
                    }
                }

                // Remove old XCMP Broadcast packets
                lock (broadcastHash)
                {
                    List<UInt16> removeList = new List<UInt16>();
                    foreach (UInt16 key in broadcastHash.Keys)
                    {
                        XNLPacket_XCMP value = broadcastHash[key];
                        if (value != null)
                        {
                            double secondsOld = DateTime.Now.Subtract(value.PacketCreated).TotalSeconds;
                            if (secondsOld >= secTimeout || secondsOld < 0)
                            {
                                removeList.Add(key);
                            }
                        }
                    }
                    foreach (UInt16 key in removeList)
                    {
                        broadcastHash.Remove(key);
                    }
                }

                // Do not remove XCMP Events. We may need them later.
            }
            catch (Exception ee)
            {
                FileLog.Error("XNL_Layer.RemoveOldPackets: " + ee.ToString());
            }
       }


        /// <summary>
        /// Drains every complete frame now buffered; each is parsed here but handled on a pool
        /// thread so the socket callback returns quickly.
        /// </summary>
        void socket_OnReceiveData(AsyncSocket.TCPAsyncSocket asyncSocket)
        {
            try
            {
                Byte[] nextPacketBytes = GetNextPacket();
                while (nextPacketBytes != null)
                {
                    XNLPacket packet = XNLPacket.CreatePacket(nextPacketBytes);
                    ManagedThreadPool.QueueUserWorkItem(ProcessXNLPacket, new object[] { this, packet }, "XNL_Layer", TimeSpan.FromSeconds(10));
                    nextPacketBytes = GetNextPacket();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                FileLog.Error(e.ToString());
            }
        }

        /// <summary>
        /// Returns one frame's payload without its prefix, or null when the two-byte length or the
        /// whole frame has not arrived yet, leaving the bytes for the next call.
        /// </summary>
        private Byte[] GetNextPacket()
        {
            lock (recvStream)
            {
                if (recvStream.Length >= 2)
                {
                    byte[] bLengthBytes = new byte[2];
                    recvStream.Peek(bLengthBytes);
                    // Prefix is big-endian; on a little-endian host bytes 00 0C read as 0x0C00,
                    // swap to 12, and the frame needs 14 buffered bytes. The UInt16 cast keeps
                    // lengths above 32767 positive.
                    int length = (UInt16)IPAddress.HostToNetworkOrder(BitConverter.ToInt16(bLengthBytes, 0));
                    if (recvStream.Length >= length + 2)
                    {
                        recvStream.Read(bLengthBytes, 2);
                        byte[] packetBytes = new byte[length];
                        recvStream.Read(packetBytes);
                        return packetBytes;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Runs on a pool thread; the array carries the layer and packet from socket_OnReceiveData.
        /// </summary>
        private void ProcessXNLPacket(Object objs)
        {
            object[] objs_array = (object[])objs;
            XNL_Layer thisXNL = (XNL_Layer)objs_array[0];
            XNLPacket packet = (XNLPacket)objs_array[1];
            if (packet == null) return;

            if (packet.XNL_Opcode == XNL_OPCODE.XNL_DATA_MSG)
            {
                // The ack goes out before processing, since processing may block for seconds in
                // SendXCMPPacket waiting for replies.
                XNLPacket_XCMP dataMessage = (XNLPacket_XCMP)packet;
                XNLPacket ackMessage = dataMessage.CreateAck();
                this.SendXNLPacket(ackMessage);
                this.ProcessXCMPPacket((XNLPacket_XCMP)dataMessage);
            }
            else
            {
                Log(true, packet);
            }
            if (packet.XNL_Opcode == XNL_OPCODE.XNL_DATA_MSG_ACK)
            {
                RegisterAck(packet);
            }
            // Handshake step 1: answer the master status broadcast with an auth key request to its
            // sender, using source address 0 because none has been assigned yet.
            if (packet.XNL_Opcode == XNL_OPCODE.XNL_MASTER_STATUS_BRDCST)
            {
                XNLPacket_MasterStatusBrdcst masterStatusBrdcst = (XNLPacket_MasterStatusBrdcst)packet;
                XNLPacket_DeviceAuthKeyRequest deviceAuthRequest = new XNLPacket_DeviceAuthKeyRequest();
                deviceAuthRequest.XNL_DstAddr = packet.XNL_SrcAddr;
                deviceAuthRequest.XNL_SrcAddr = 0;
                this.SendXNLPacket(deviceAuthRequest);
            }
            // Handshake step 2: the reply's bytes go through TEA.Encipher with LicenseKey into the
            // connection request, sent from the temporary address the reply supplied.
            if (packet.XNL_Opcode == XNL_OPCODE.XNL_DEVICE_AUTH_KEY_REPLY)
            {
                XNLPacket_DeviceAuthKeyReply deviceAuthReply = (XNLPacket_DeviceAuthKeyReply)packet;
                XNLPacket_DeviceConnRequest deviceConnRequest = new XNLPacket_DeviceConnRequest();
                deviceConnRequest.XNL_DstAddr = deviceAuthReply.XNL_SrcAddr;
                deviceConnRequest.XNL_SrcAddr = deviceAuthReply.TempAddr;
                deviceConnRequest.PreferredAddr = 0;
                deviceConnRequest.DeviceType = XNL_DEVICE_TYPE.XNL_IP_PERIPHERAL;
                deviceConnRequest.AuthIndex = XNL_AUTHENTICATION_INDEX.XNL_IP_CAPABLE_PERIPHREAL;
                TEA.Encipher(deviceAuthReply.ByteArray, ref deviceConnRequest.EncByteArray, XNL_Layer.LicenseKey, 2, 2, 2, 0);
                this.SendXNLPacket(deviceConnRequest);
            }
            // Handshake step 3: success stores the assigned addresses and transaction base and
            // sets authorized; any other result is only logged.
            if (packet.XNL_Opcode == XNL_OPCODE.XNL_DEVICE_CONN_REPLY)
            {
                XNLPacket_DeviceConnReply deviceConnReply = (XNLPacket_DeviceConnReply)packet;
                if (deviceConnReply.ResultCode == XNL_RESULT_CODE.XNL_SUCCESS)
                {
                    this.transIdBase = deviceConnReply.TransIdBase;
                    this.XNLClientAddr = deviceConnReply.XNLAddr;
                    this.XNLRadioAddr = deviceConnReply.XNL_SrcAddr;
                    this.authorized = true;
                }
                else
                {
                    FileLog.Error("XNL_DEVICE_CONN_REPLY: " + deviceConnReply.ResultCode + ", " + deviceConnReply.TransIdBase + ", " + deviceConnReply.XNLAddr);
                }
            }
            if (packet.XNL_Opcode == XNL_OPCODE.XNL_DEVICE_SYSMAP_BRDCST)
            {
                XNLPacket_DeviceSysmapBrdcst packetSysmap = (XNLPacket_DeviceSysmapBrdcst)packet;
            }
        }

        /// <summary>
        /// Frames and writes a packet under lock(this) so concurrent senders do not interleave
        /// bytes or transaction ids; for data messages it then waits for the ack outside the lock.
        /// </summary>
        private void SendXNLPacket(XNLPacket p)
        {
            Byte[] data = null;
            lock (this)
            {
                // Before authorization, handshake packets keep the addresses their builder set and
                // no ack entry is created.
                if (authorized)
                {
                    p.XNL_SrcAddr = this.XNLClientAddr;
                    p.XNL_DstAddr = this.XNLRadioAddr;
                    if (p.XNL_Opcode == XNL_OPCODE.XNL_DATA_MSG)
                    {
                        XNLPacket_XCMP messagePacket = (XNLPacket_XCMP)p;
                        if (messagePacket.XCMP_MessageType == XCMP_MESSAGE_TYPE.XCMP_BROADCAST_MESSAGE)
                        {
                            // Broadcasts all use transaction id 0, so they share one ack entry.
                            p.XNL_TransId = 0;
                            ResetAck(p);
                        }
                        else
                        {
                            p.XNL_TransId = this.GetTransactionId();
                            ResetAck(p);
                        }
                    }
                }
                byte[] p_data = p.GetBytes();
                data = new byte[2 + p_data.Length];
                // Same framing GetNextPacket reads: a two-byte network-order length, then the
                // payload from offset 2.
                short length = IPAddress.HostToNetworkOrder((short)p_data.Length);
                data.Write(0, length);
                p_data.CopyTo(data, 2);
                SocketWrite(data);
            }
            if (p.XNL_Opcode == XNL_OPCODE.XNL_DATA_MSG)
            {
                bool ackFound = WaitForAck(p, data);
                if (ackFound)
                {
                    lastSeenAck = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Polls every 30 ms for half a second, up to three rounds, resending after each round that
        /// misses; gives up after about 1.5 seconds and three resends.
        /// </summary>
        private bool WaitForAck(XNLPacket p, Byte[] resendData)
        {
            for (int j = 0; j < 3; j++)
            {
                for (DateTime start = DateTime.Now; DateTime.Now.Subtract(start).TotalSeconds < .5; Thread.Sleep(30))
                {
                    lock (ackHash)
                    {
                        if (ackHash[p.XNL_TransId])
                        {
                            return true;
                        }
                    }
                }
                // Resend packet
                SocketWrite(resendData);
            }
            return false;
        }

        private void RegisterAck(XNLPacket p)
        {
            lock (ackHash)
            {
                ackHash[p.XNL_TransId] = true;
            }
        }

        private void ResetAck(XNLPacket p)
        {
            lock (ackHash)
            {
                ackHash[p.XNL_TransId] = false;
            }
        }

        /// <summary>
        /// Example: transIdBase 5 and transId 3 give 0x0503 (1283), and transId becomes 4; the byte
        /// counter wraps from 255 to 0, so ids repeat after 256 sends.
        /// </summary>
        private UInt16 GetTransactionId()
        {
            int baseVal = transIdBase * 0x100;
            return (UInt16)(baseVal + ((byte)transId++));
        }

        /// <summary>
        /// Handles device init and files each XCMP message by type; replies and broadcasts land in
        /// the dictionaries that waiting SendXCMPPacket calls poll.
        /// </summary>
        private void ProcessXCMPPacket(XNLPacket_XCMP packet)
        {
            if (packet.XCMP_OpcodeId == XCMP_OPCODES.XCMP_OPCODE_DEVINITSTS)
            {
                XCMP_DeviceInitStatus deviceInitStatus = new XCMP_DeviceInitStatus(packet.GetBytes());

                // Init status: keep the radio's descriptor and answer with a default init status
                // message.
                if (deviceInitStatus.DeviceInitType == XCMP_DEVICE_INIT_TYPE.XCMP_INIT_STATUS)
                {
                    DeviceDescriptor = deviceInitStatus.DeviceDescriptor;
                    XCMP_DeviceInitStatus response = new XCMP_DeviceInitStatus();
                    this.SendXNLPacket(response);
                }
                else if (deviceInitStatus.DeviceInitType == XCMP_DEVICE_INIT_TYPE.XCMP_INIT_COMPLETE)
                {
                    // Blocks this pool thread while the version reply arrives through another
                    // ProcessXNLPacket item; up to three tries with a one-second pause after each
                    // miss.
                    for (int i = 0; i < 3; i++) // retry x times for the version number
                    {
                        XCMP_VerInfoReq requestVersion = new XCMP_VerInfoReq();
                        requestVersion.VerType = XCMP_VERINFO_TYPE.VERINFO_HOST_SOFTWARE;
                        XNLPacket_XCMP versionPacket = this.SendXCMPPacket(requestVersion);
                        if (versionPacket != null)
                        {
                            XCMP_VerInfoRep verion = new XCMP_VerInfoRep(versionPacket.GetBytes());
                            if (verion.Value != null)
                            {
                                firmwareVersion = new FirmwareVersion(verion.Value);
                                // success
                                break;
                            }
                        }
                        // failure wait a sec and retry
                        Thread.Sleep(1000);
                    }
                    // Set whether or not the version was read, so a radio without a version reply
                    // still becomes ready.
                    Complete = true;
                    this.CheckConnectionStatus();
                }
            }
            if (packet.XCMP_MessageType == XCMP_MESSAGE_TYPE.XCMP_REQUEST_MESSAGE)
            {
            }
            else if (packet.XCMP_MessageType == XCMP_MESSAGE_TYPE.XCMP_REPLY_MESSAGE)
            {
                lock (replyHash)
                {
                    replyHash[packet.XNL_TransId] = packet;
                }
            }
            else if (packet.XCMP_MessageType == XCMP_MESSAGE_TYPE.XCMP_BROADCAST_MESSAGE)
            {
                lock (broadcastHash)
                {
                    broadcastHash[packet.XNL_TransId] = packet;
                }
                if (OnBroadcast != null)
                {
                    try
                    {
                        // Guarded so a throwing subscriber is logged and does not end this
                        // packet's processing.
                        OnBroadcast(this, packet);
                    }
                    catch (Exception ee)
                    {
                        FileLog.Error("ProcessXCMPPacket: " + ee.ToString() + ", " + ee.StackTrace);
                    }
                }
            }
        }

        public XNLPacket_XCMP SendXCMPPacket(XNLPacket_XCMP packet)
        {
            XNLPacket_XCMP broadcast = null;
            return this.SendXCMPPacket(packet, ref broadcast);
        }

        /// <summary>
        /// Sends and waits up to 3 seconds, polling every 10 ms; with broadcast null it returns the
        /// reply matching the transaction id, otherwise it waits for a broadcast with that id,
        /// stores it in broadcast and returns any matching reply, possibly null.
        /// </summary>
        public XNLPacket_XCMP SendXCMPPacket(XNLPacket_XCMP packet, ref XNLPacket_XCMP broadcast)
        {
            // Returns null before authorization, so callers cannot tell this from a timeout.
            if (!this.authorized) return null;
            this.flagCounter = (this.flagCounter + 1) % 8;
            packet.XNL_Flags = (Byte)this.flagCounter;
            SendXNLPacket(packet);
            // Broadcasts get no reply, so the caller gets null right after the ack wait.
            if (packet.XCMP_MessageType == XCMP_MESSAGE_TYPE.XCMP_BROADCAST_MESSAGE)
            {
                return null;
            }

            for (DateTime start = DateTime.Now; DateTime.Now.Subtract(start).TotalSeconds < 3; Thread.Sleep(10))
            {
                lock (replyHash)
                {
                    if (broadcast == null && replyHash.ContainsKey(packet.XNL_TransId))
                    {
                        return replyHash[packet.XNL_TransId];
                    }
                }
                lock (broadcastHash)
                {
                    if (broadcast != null && broadcastHash.ContainsKey(packet.XNL_TransId))
                    {
                        broadcast = broadcastHash[packet.XNL_TransId];
                        XNLPacket_XCMP reply;
                        lock (replyHash)
                        {
                            replyHash.TryGetValue(packet.XNL_TransId, out reply);
                        }
                        return reply;
                    }
                }
            }
            return null;
        }

        #region Logging
        /// <summary>
        /// Only increments c; LogBytes does nothing.
        /// </summary>
        public void Log(bool isin, XNLPacket p)
        {
            c++;
        }
        public void LogBytes(bool isin, byte[] bytes)
        {
        }
        #endregion

        /// <summary>
        /// A disposed or failing socket makes the property throw, which is reported as not ready.
        /// </summary>
        public bool IsReady()
        {
            try
            {
                return authorized && Complete && socket.Connected;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Edge-triggered: events fire only when readiness flips, and through BeginInvoke so
        /// handlers run off the calling thread.
        /// </summary>
        private void CheckConnectionStatus()
        {
            Boolean newIsReady = this.IsReady();
            if (isReady != newIsReady)
            {
                isReady = newIsReady;
                if (isReady)
                {
                    Console.WriteLine("Radio Ready");
                    if (OnRadioConnect != null) OnRadioConnect.BeginInvoke(null, null);
                }
                else
                {
                    Console.WriteLine("Radio Disconnected");
                    if (OnRadioDisconnect != null) OnRadioDisconnect.BeginInvoke(null, null);
                }
            }
        }

        /// <summary>
        /// Send failures are swallowed and reported as false; WaitForAck's resends and the
        /// keep-alive timeout handle lost writes.
        /// </summary>
        private Boolean SocketWrite(Byte[] data)
        {
            try
            {
                socket.SendAsync(data);
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Prints a hex dump and the header text; bytes are padded to two digits, so 0x0A prints as
        /// 0A.
        /// </summary>
        private void DisplayXNLHeader(string prefix, XNLPacket header, Byte[] data)
        {
            Console.WriteLine("XNL " + prefix);
            if (data == null)
            {
                data = header.GetBytes();
            }
            for (int i = 0; i < data.Length; i++)
            {
                Console.Write(data[i].ToString("X").PadLeft(2, '0') + " ");
            }
            Console.WriteLine();
            Console.WriteLine(header.ToString());
            Console.WriteLine();
        }
    }
}
