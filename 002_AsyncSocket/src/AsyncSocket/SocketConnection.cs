using System;
using System.Threading;

namespace AsyncSocket {
    /// <summary>
    /// Header sent before each object: its format flags, its uid (a reply carries the uid of the
    /// request) and the length of the serialized data that follows.
    /// </summary>
    public class PacketHeader {
        public const int SIZE = 9;

        public PACKET_DATA_FORMAT format;
        public uint uid;
        public int length;

        public byte[] GetBytes() {
            byte[] bytes = new byte[SIZE];
            bytes[0] = (byte)format;
            BitConverter.GetBytes(uid).CopyTo(bytes, 1);
            BitConverter.GetBytes(length).CopyTo(bytes, 5);
            return bytes;
        }

        public static PacketHeader FromBytes(byte[] bytes) {
            PacketHeader header = new PacketHeader();
            header.format = (PACKET_DATA_FORMAT)bytes[0];
            header.uid = BitConverter.ToUInt32(bytes, 1);
            header.length = BitConverter.ToInt32(bytes, 5);
            return header;
        }
    }

    /// <summary>
    /// Object messages over a TCPAsyncSocket: each object is sent as a PacketHeader followed by
    /// its CompactSerializer bytes, and each one received is raised through OnReceiveMessage.
    /// </summary>
    public class SocketConnection {
        public event OnReceiveMessageDel OnReceiveMessage = null;

        public TCPAsyncSocket Socket { get; private set; }

        LinkedListStream receiveStream;
        PacketHeader pendingHeader = null;
        int lastUid = 0;

        /// <summary>
        /// The socket's ReceiveStream must be a LinkedListStream.
        /// </summary>
        public SocketConnection(TCPAsyncSocket socket) {
            this.Socket = socket;
            this.receiveStream = (LinkedListStream)socket.ReceiveStream;
            socket.OnReceiveData += new OnAsyncSocketEventDel(socket_OnReceiveData);
            // Bytes may have arrived before the handler was attached.
            socket_OnReceiveData(socket);
        }

        /// <summary>
        /// Sends obj under a new uid and returns that uid.
        /// </summary>
        public uint SendObject(object obj) {
            uint uid = (uint)Interlocked.Increment(ref lastUid);
            SendObject(obj, uid, false);
            return uid;
        }

        public void SendObject(object obj, uint uid, bool isReply) {
            byte[] data = CustomSerializer.CompactSerializer.Serialize(obj);

            PacketHeader header = new PacketHeader();
            header.format = PACKET_DATA_FORMAT.COMPACT_SERIALIZED;
            if (isReply) {
                header.format |= PACKET_DATA_FORMAT.REPLY;
            }
            header.uid = uid;
            header.length = data.Length;

            byte[] packet = new byte[PacketHeader.SIZE + data.Length];
            header.GetBytes().CopyTo(packet, 0);
            data.CopyTo(packet, PacketHeader.SIZE);
            Socket.SendAsync(packet);
        }

        void socket_OnReceiveData(TCPAsyncSocket asyncSocket) {
            while (true) {
                PacketHeader header;
                byte[] data;
                lock (receiveStream) {
                    if (pendingHeader == null) {
                        if (receiveStream.Length < PacketHeader.SIZE) {
                            return;
                        }
                        byte[] headerBytes = new byte[PacketHeader.SIZE];
                        receiveStream.Read(headerBytes);
                        pendingHeader = PacketHeader.FromBytes(headerBytes);
                    }
                    if (receiveStream.Length < pendingHeader.length) {
                        return;
                    }
                    data = new byte[pendingHeader.length];
                    receiveStream.Read(data);
                    header = pendingHeader;
                    pendingHeader = null;
                }

                object obj = CustomSerializer.CompactSerializer.Deserialize(data);
                if (OnReceiveMessage != null) {
                    OnReceiveMessage(this, obj, header);
                }
            }
        }
    }
}
