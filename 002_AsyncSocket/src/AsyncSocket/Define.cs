/*
 * Declares packet format values as distinct powers of two, which can be combined in one byte, plus
 * an internal timer delegate.
 */
using System.Net.Sockets;

namespace AsyncSocket {
    public enum PACKET_DATA_FORMAT : byte {
        NET_SERIALIZED = 1,   // 二进制序列化
        COMPACT_SERIALIZED = 2, // 自定义紧凑序列化数据
        COMPRESSED = 4, // 压缩数据
        ENCRYPTED = 8,  // 加密数据
        REPLY = 16,
        PING = 32,
        PROTOBUF_SERIALIZED = 128, // protobuf序列化数据
    }

    internal delegate void TaskTimerDelegate();

}
