// Stand-in for the two-way radio (a device): the radio's side of XNL/XCMP over TCP on 127.0.0.1, as 018's XNL_Layer expects it.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using mototrbo_lib;
using mototrbo_lib.XCMP;

namespace RadioStandIn
{
    /// <summary>
    /// Listens on 127.0.0.1 (XNL port 8002 unless told otherwise). Each connection gets a master
    /// status broadcast, an auth key reply with a fresh challenge for each auth key request, and
    /// a connection reply for each connection request. A radio checks the enciphered challenge
    /// with the maker's licence key; the stand-in has no key, so it cannot verify any request and
    /// refuses every one. Data messages are not answered: a radio answers them only on a
    /// connection it granted, and the stand-in grants none. XcmpReply builds the answer a granted
    /// connection would get.
    /// </summary>
    public class Radio : IDisposable
    {
        public const UInt16 RadioAddr = 6;
        public const UInt16 TempAddr = 0x00F0;
        public const uint RadioId = 100;

        readonly TcpListener listener;
        readonly Random rand = new Random();
        bool running = true;

        public int Connections;
        public int AuthKeyRequests;
        public int RefusedConnRequests;

        public Radio(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Dispose()
        {
            running = false;
            listener.Stop();
        }

        void AcceptLoop()
        {
            while (running)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Interlocked.Increment(ref Connections);
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                try
                {
                    Send(stream, MasterStatus());
                    byte[] packet;
                    while (running && (packet = ReadFrame(stream)) != null)
                    {
                        XNL_OPCODE op = (XNL_OPCODE)ReadUInt16(packet, 0);
                        if (op == XNL_OPCODE.XNL_DEVICE_AUTH_KEY_REQUEST)
                        {
                            Interlocked.Increment(ref AuthKeyRequests);
                            Send(stream, AuthKeyReply(packet));
                        }
                        else if (op == XNL_OPCODE.XNL_DEVICE_CONN_REQUEST)
                        {
                            Interlocked.Increment(ref RefusedConnRequests);
                            Send(stream, ConnReply(packet, XNL_RESULT_CODE.XNL_FAILURE));
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Frames are a 2-byte big-endian length and that many packet bytes.
        /// </summary>
        static byte[] ReadFrame(NetworkStream stream)
        {
            byte[] len = ReadExactly(stream, 2);
            return len == null ? null : ReadExactly(stream, ReadUInt16(len, 0));
        }

        static byte[] ReadExactly(NetworkStream stream, int count)
        {
            byte[] buf = new byte[count];
            for (int got = 0; got < count; )
            {
                int n = stream.Read(buf, got, count - got);
                if (n <= 0) return null;
                got += n;
            }
            return buf;
        }

        static void Send(NetworkStream stream, byte[] packet)
        {
            byte[] frame = new byte[2 + packet.Length];
            WriteUInt16(frame, 0, (UInt16)packet.Length);
            packet.CopyTo(frame, 2);
            stream.Write(frame, 0, frame.Length);
        }

        /// <summary>
        /// A 12-byte XNL header (opcode, protocol, flags, destination, source, transaction id,
        /// payload length) followed by the payload.
        /// </summary>
        static byte[] Xnl(XNL_OPCODE op, XNL_PROTOCOL_ID proto, byte flags, UInt16 dst, UInt16 src, UInt16 transId, byte[] payload)
        {
            byte[] p = new byte[12 + payload.Length];
            WriteUInt16(p, 0, (UInt16)op);
            p[2] = (byte)proto;
            p[3] = flags;
            WriteUInt16(p, 4, dst);
            WriteUInt16(p, 6, src);
            WriteUInt16(p, 8, transId);
            WriteUInt16(p, 10, (UInt16)payload.Length);
            payload.CopyTo(p, 12);
            return p;
        }

        static byte[] MasterStatus()
        {
            // Minor and major version, master logical id, data-message-sent flag.
            byte[] payload = { 0, 1, 0, 1, 0, 1, 0 };
            return Xnl(XNL_OPCODE.XNL_MASTER_STATUS_BRDCST, XNL_PROTOCOL_ID.XNL_PROTO_XNL_CTRL, 0, 0, RadioAddr, 0, payload);
        }

        byte[] AuthKeyReply(byte[] request)
        {
            byte[] payload = new byte[10];
            WriteUInt16(payload, 0, TempAddr);
            byte[] challenge = new byte[8];
            lock (rand) rand.NextBytes(challenge);
            challenge.CopyTo(payload, 2);
            return Xnl(XNL_OPCODE.XNL_DEVICE_AUTH_KEY_REPLY, XNL_PROTOCOL_ID.XNL_PROTO_XNL_CTRL, 0, ReadUInt16(request, 6), RadioAddr, 0, payload);
        }

        /// <summary>
        /// Result, transaction id base, the granted XNL address, the logical address and an
        /// 8-byte auth value; a refusal grants nothing.
        /// </summary>
        static byte[] ConnReply(byte[] request, XNL_RESULT_CODE result)
        {
            byte[] payload = new byte[14];
            payload[0] = (byte)result;
            return Xnl(XNL_OPCODE.XNL_DEVICE_CONN_REPLY, XNL_PROTOCOL_ID.XNL_PROTO_XNL_CTRL, 0, ReadUInt16(request, 6), RadioAddr, 0, payload);
        }

        /// <summary>
        /// The radio's answer to one XCMP request (an XNL data message): the reply opcode word,
        /// SUCCESS, then the request's own fields, except where the reply carries other data
        /// (version text, radio id, mic state, number of menu items). Returns the ack and the reply.
        /// </summary>
        public static byte[][] XcmpReply(byte[] request)
        {
            UInt16 dst = ReadUInt16(request, 6);
            UInt16 transId = ReadUInt16(request, 8);
            byte flags = request[3];
            XCMP_OPCODES opcode = (XCMP_OPCODES)(ReadUInt16(request, 12) & 0x0FFF);
            List<byte> fields = new List<byte>();
            for (int i = 14; i < request.Length; i++) fields.Add(request[i]);

            List<byte> payload = new List<byte>();
            payload.Add(0);
            payload.Add(0);
            WriteUInt16(payload, 0, (UInt16)(((int)XCMP_MESSAGE_TYPE.XCMP_REPLY_MESSAGE << 12) | (int)opcode));
            payload.Add((byte)XCMP_RESULT.SUCCESS);
            if (opcode == XCMP_OPCODES.XCMP_OPCODE_VERINFO)
            {
                payload.AddRange(Encoding.ASCII.GetBytes("R01.00.00\0"));
            }
            else if (opcode == XCMP_OPCODES.XCMP_OPCODE_RSTATUS && fields[0] == (byte)RSTATUS_CONDITIION.MOTOTRBO_ID)
            {
                payload.Add(fields[0]);
                payload.AddRange(new byte[] { (byte)(RadioId >> 24), (byte)(RadioId >> 16), (byte)(RadioId >> 8), (byte)RadioId });
            }
            else if (opcode == XCMP_OPCODES.XCMP_OPCODE_MICCTRL)
            {
                // Function, mic type, signal type, the mic's state (on), gain offset.
                payload.AddRange(fields.GetRange(0, 3));
                payload.Add(1);
                payload.Add(fields[3]);
            }
            else if (opcode == XCMP_OPCODES.XCMP_OPCODE_NAV)
            {
                // Function, display mode and item id, then the number of items: the main menu has
                // three, and a list query returns as many as were asked for.
                UInt16 items = fields[0] == (byte)NAV_FUNCTION.QUERY_NUM_ITEMS ? (UInt16)3 : fields[4];
                payload.AddRange(fields.GetRange(0, 4));
                payload.Add((byte)(items >> 8));
                payload.Add((byte)items);
            }
            else
            {
                payload.AddRange(fields);
                // Room for the state bytes some replies carry after the request's fields.
                payload.AddRange(new byte[4]);
            }

            byte[] ack = Xnl(XNL_OPCODE.XNL_DATA_MSG_ACK, XNL_PROTOCOL_ID.XNL_PROTO_XCMP, flags, dst, RadioAddr, transId, new byte[0]);
            byte[] reply = Xnl(XNL_OPCODE.XNL_DATA_MSG, XNL_PROTOCOL_ID.XNL_PROTO_XCMP, flags, dst, RadioAddr, transId, payload.ToArray());
            return new byte[][] { ack, reply };
        }

        static UInt16 ReadUInt16(byte[] b, int i)
        {
            return (UInt16)((b[i] << 8) | b[i + 1]);
        }

        static void WriteUInt16(IList<byte> b, int i, UInt16 v)
        {
            b[i] = (byte)(v >> 8);
            b[i + 1] = (byte)v;
        }
    }

    static class Program
    {
        /// <summary>
        /// RadioStandIn [port]: serves until Enter is pressed, or until stopped when there is no
        /// input (run in the background).
        /// </summary>
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8002;
            using (Radio radio = new Radio(port))
            {
                Console.WriteLine("Radio stand-in on 127.0.0.1:" + radio.Port + ", Enter ends.");
                if (Console.ReadLine() == null)
                {
                    Thread.Sleep(Timeout.Infinite);
                }
            }
        }
    }
}
