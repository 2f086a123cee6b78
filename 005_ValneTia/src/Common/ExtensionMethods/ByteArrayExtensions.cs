using System;

namespace ValneTia.Common.ExtensionMethods
{
    /// <summary>
    /// Sub-arrays and in-place writes of numbers into byte arrays. Numbers are written in host byte
    /// order; callers that need network order swap them first.
    /// </summary>
    public static class ByteArrayExtensions
    {
        /// <summary>
        /// Copy of the bytes from start to the end of the array.
        /// </summary>
        public static byte[] Crop(this byte[] data, int start)
        {
            return data.Crop(start, data.Length - start);
        }

        /// <summary>
        /// Copy of length bytes from start.
        /// </summary>
        public static byte[] Crop(this byte[] data, int start, int length)
        {
            byte[] result = new byte[length];
            Buffer.BlockCopy(data, start, result, 0, length);
            return result;
        }

        public static void Write(this byte[] data, int index, int value)
        {
            BitConverter.GetBytes(value).CopyTo(data, index);
        }

        public static void Write(this byte[] data, int index, short value)
        {
            BitConverter.GetBytes(value).CopyTo(data, index);
        }

        public static void Write(this byte[] data, int index, byte value)
        {
            data[index] = value;
        }
    }
}
