/*
 * Defines XCMP microphone-control messages and a UDP telemetry service. The request writes its
 * function, microphone type, signal type and gain offset into fixed offsets after the base packet
 * bytes, while the reply and broadcast read similar fields from fixed offsets of received bytes.
 * The telemetry service must be connected before use: Connect opens a UDP socket on a port, and
 * each datagram is mapped to a radio ID from the sender's address, parsed into a TelemetryPacket
 * and raised through OnReceiveTelemetryPacket. WriteTelemetryPacket sends serialized packets, and
 * Disconnect or Dispose release the socket.
 */
using AsyncSocket;
using FileLogLib;
using mototrbo_lib.XCMP;
using System;
using System.Net;
using System.Text;

#pragma warning disable 1591
#pragma warning disable 0618

namespace mototrbo_lib.XCMP
{
    public class XCMP_MicControlReq : XNLPacket_XCMP
    {
        public XCMP_MICCTRL_FUNCTION Function = (XCMP_MICCTRL_FUNCTION)0;
        public XCMP_MICCTRL_MIC_TYPE MicType = XCMP_MICCTRL_MIC_TYPE.MIC_INTERNAL;
        public XCMP_MICCTRL_SIG_TYPE SigType = XCMP_MICCTRL_SIG_TYPE.SIG_TYPE_ANALOG;
        public byte GainFactorOffset = 0;

        public XCMP_MicControlReq()
            : base()
        {
            XCMP_MessageType = XCMP_MESSAGE_TYPE.XCMP_REQUEST_MESSAGE;
            XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_MICCTRL;
        }
        public override byte[] GetBytes()
        {
            // The length is set before base.GetBytes() runs, so the base serialization sees the
            // value of 6 rather than an earlier one.
            XNL_PayloadLength = 6;

            byte[] payload = base.GetBytes();

            // The four fields fill offsets 14 through 17, immediately after the bytes the base
            // class writes.
            ByteHelper.WriteByte(payload, 14, (byte)Function);
            ByteHelper.WriteByte(payload, 15, (byte)MicType);
            ByteHelper.WriteByte(payload, 16, (byte)SigType);
            ByteHelper.WriteByte(payload, 17, GainFactorOffset);

            return payload;
        }
    }

    public class XCMP_MicControlRep : XNLPacket_XCMP
    {
        public XCMP_RESULT Result = XCMP_RESULT.SUCCESS;
        public XCMP_MICCTRL_FUNCTION Function = (XCMP_MICCTRL_FUNCTION)0;
        public XCMP_MICCTRL_MIC_TYPE MicType = XCMP_MICCTRL_MIC_TYPE.MIC_INTERNAL;
        public XCMP_MICCTRL_SIG_TYPE SigType = XCMP_MICCTRL_SIG_TYPE.SIG_TYPE_ANALOG;
        public XCMP_MICCTRL_MIC_STATE MicState = XCMP_MICCTRL_MIC_STATE.MIC_DISABLED;
        public byte GainFactorOffset = 0;

        public XCMP_MicControlRep(byte[] s)
            : base(s)
        {

            // The base constructor has already consumed the header; the reply fields are read from
            // offsets 14 through 19, one byte each, and cast straight to their enums without range
            // checks.
            Result = (XCMP_RESULT)ByteHelper.ReadByte(s, 14);
            Function = (XCMP_MICCTRL_FUNCTION)ByteHelper.ReadByte(s, 15);
            MicType = (XCMP_MICCTRL_MIC_TYPE)ByteHelper.ReadByte(s, 16);
            SigType = (XCMP_MICCTRL_SIG_TYPE)ByteHelper.ReadByte(s, 17);
            MicState = (XCMP_MICCTRL_MIC_STATE)ByteHelper.ReadByte(s, 18);
            GainFactorOffset = ByteHelper.ReadByte(s, 19);


        }
        public override byte[] GetBytes()
        {
            // Returns null, so this reply can only be built from received bytes and not serialized
            // through this method.
            return null;
        }
    }


    public class XCMP_MicControlBrdcst : XNLPacket_XCMP
    {
        public XCMP_MICCTRL_MIC_TYPE MicType = XCMP_MICCTRL_MIC_TYPE.MIC_INTERNAL;
        public XCMP_MICCTRL_SIG_TYPE SigType = XCMP_MICCTRL_SIG_TYPE.SIG_TYPE_ANALOG;
        public XCMP_MICCTRL_MIC_STATE MicState = XCMP_MICCTRL_MIC_STATE.MIC_DISABLED;
        public byte GainFactorOffset = 0;

        public XCMP_MicControlBrdcst(byte[] s)
            : base(s)
        {

            // The broadcast carries no result or function byte, so its fields start at offset 14
            // and run through 17.
            MicType = (XCMP_MICCTRL_MIC_TYPE)ByteHelper.ReadByte(s, 14);
            SigType = (XCMP_MICCTRL_SIG_TYPE)ByteHelper.ReadByte(s, 15);
            MicState = (XCMP_MICCTRL_MIC_STATE)ByteHelper.ReadByte(s, 16);
            GainFactorOffset = ByteHelper.ReadByte(s, 17);

        }

        public override byte[] GetBytes()
        {
            return null;
        }
    }
}

namespace MototrboProtocols
    {
        public class MototrboTelemetryService : IDisposable
        {
            private const string TELEM_LOG = "TelemLog";
            public const int DEFAULT_PORT = 4008;
            public event OnReceiveTelemetryPacketDel OnReceiveTelemetryPacket;
            private int port = 0;
            private UDPAsyncSocket socket = null;
            public MototrboTelemetryService()
            {
            }

            ~MototrboTelemetryService()
            {
                // Lets an undisposed instance still release its socket when collected.
                this.Dispose();
            }

            public void Dispose()
            {
                // Suppressing finalization first means an explicit Dispose stops the finalizer
                // from disconnecting a second time.
                GC.SuppressFinalize(this);
                this.Disconnect();
            }

            public void Disconnect()
            {
                if(socket != null)
                {
                    // The handler is detached before disposal so no callback reaches this instance
                    // afterward; setting socket to null makes repeated calls do nothing.
                    socket.OnReceiveData -= socket_OnReceiveData;
                    socket.Dispose();
                    socket = null;
                }
            }

            public void Connect(int port)
            {
                this.port = port;
                // Any earlier socket is released first, so calling Connect again rebinds to the
                // new port instead of leaking the old socket.
                this.Disconnect();
                socket = new UDPAsyncSocket(port);
                socket.OnReceiveData += socket_OnReceiveData;
            }

            void socket_OnReceiveData(UDPAsyncSocket asyncSocket, byte[] data, IPEndPoint remoteEndPoint, IPAddress interfaceIP)
            {
                ProcessIncommingData(remoteEndPoint, data);
            }

            public void WriteTelemetryPacket(TelemetryPacket packet, IPEndPoint endpoint)
            {
                byte[] serialData = packet.Serialize();
                // Requires a prior Connect, since socket is null before it and after Disconnect.
                socket.SendAsync(serialData, endpoint);
            }

            private void TestData()
            {

                // Runs the static sample bytes through the same parse-and-raise path as received
                // data, using an endpoint with address 0.
                ProcessIncommingData(new IPEndPoint(0, DEFAULT_PORT), data1);
            }

            private static byte[] data1 = new byte[] { 
                 
             0x00,0x00,0x51,0x08,0x01,0x16,0x44, 0x00, 0x6F, 0x00, 0x6F, 0x00, 0x72, 0x00, 0x20, 0x00, 0x43, 0x00, 0x6C, 0x00, 0x6F, 0x00, 0x73, 0x00, 0x65, 0x00, 0x64, 0x00, 0x00, 0x6F, 0x35
            };

            private void ProcessIncommingData(IPEndPoint endPoint, byte[] data)
            {
                try
                {
                    // The radio ID comes from the sender's IP address, not from the packet
                    // contents.
                    uint rid = MototrboNetworkConfig.GetRadioIdFromAddress(endPoint.Address);
                    TelemetryPacket packet = null;
                    try
                    {
                        // A parse failure is swallowed and leaves packet null, so malformed
                        // datagrams are only logged.
                        packet = TelemetryPacket.ParsePacket(data);
                    }
                    catch
                    {
                    }
                    // Logged even when parsing failed; a null packet adds nothing to the text.
                    FileLog.Debug(TELEM_LOG, "Recieved packet from "+rid+":  "+packet);
                    if (packet != null)
                    {
                        // Subscribers are notified only for successfully parsed packets.
                        if (OnReceiveTelemetryPacket != null) OnReceiveTelemetryPacket(rid, packet);
                    }
                }
                catch (Exception e)
                {
                    // Errors from the radio ID lookup or from event handlers are logged here so
                    // they do not escape the socket callback.
                    FileLog.Error(TELEM_LOG, e.ToString());
                }
            }
        }
    }
