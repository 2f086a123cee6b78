/*
 * Wraps the SpriteFormat and SpriteParse uintvar routines. It turns a value into its
 * variable-length bytes and reads a value back along with the number of bytes it occupied.
 */
using System;
using mototrbo_lib;

namespace BradeTra.Payload
{
    public class UIntVar
    {
        public UInt32 Value { get; private set; }

        public UInt32 TotalLength { get; set; }

        public UIntVar(UInt32 value, UInt32 totalLength)
        {
            Value = value;
            TotalLength = totalLength;           
        }

        public static byte[] Serialize(UInt32 value)
        {
            uint maxLength = 10;
            // A 10-byte scratch buffer receives the encoding; actualLength reports how many bytes
            // were used, and only those are copied out.
            byte[] varAsBytes = new byte[maxLength];
            UInt32 actualLength = 0;
            bool success = false;
            success = SpriteFormat.uintvar(ref value, varAsBytes, maxLength, ref actualLength);

            if (!success) throw new SpriteProtocolException("Failed to serialize uintvar");

            byte[] bytes = new byte[actualLength];
            Array.Copy(varAsBytes, 0, bytes, 0, actualLength);
            return bytes;
        }

        public static UIntVar Parse(byte[] bytes, uint offset, uint length)
        {
            UInt32 value = 0;
            // totalLength starts as the read cursor at offset and the parser advances it, so
            // subtracting offset gives the bytes consumed. For example, offset 5 advanced to 7
            // gives TotalLength 2.
            UInt32 totalLength = offset;
            bool success = SpriteParse.uintvar(ref value, bytes, length + totalLength, ref totalLength);

            if (!success) throw new SpriteProtocolException("Unable to parse uintvar");

            UIntVar ret = new UIntVar(value, totalLength - offset);

            return ret;
        }
    }
}
