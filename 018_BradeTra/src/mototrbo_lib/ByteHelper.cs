/*
 * Static helpers for reading and writing a byte buffer at an index; the writes pass to the Write
 * extension method, and ReadByte is a plain array index.
 */
using ValneTia.Common.ExtensionMethods;

namespace mototrbo_lib
{
    class ByteHelper
    {
        public static void WriteInt32(byte[] data, int idx, int val)
        {
            data.Write(idx, val);
        }

        public static void WriteInt16(byte[] data, int idx, short val)
        {
            data.Write(idx, val);
        }

        public static void WriteByte(byte[] data, int idx, byte val)
        {
            data.Write(idx, val);
        }

        public static byte ReadByte(byte[] data, int idx)
        {
            return data[idx];
        }
    }
}
