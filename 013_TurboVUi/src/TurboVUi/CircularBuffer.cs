using System;

namespace TurboVUi
{
    /// <summary>
    /// Fixed-size FIFO of bytes. Write adds at the end, Read takes from the front; a write larger
    /// than the free space throws and adds nothing.
    /// </summary>
    public class CircularBuffer
    {
        private readonly byte[] buffer;
        private int head = 0;
        private int length = 0;

        public CircularBuffer(int size)
        {
            buffer = new byte[size];
        }

        public void Write(byte[] data)
        {
            lock (buffer)
            {
                if (data.Length > buffer.Length - length)
                {
                    throw new InvalidOperationException("CircularBuffer: not enough free space.");
                }
                int tail = (head + length) % buffer.Length;
                int first = Math.Min(data.Length, buffer.Length - tail);
                Array.Copy(data, 0, buffer, tail, first);
                Array.Copy(data, first, buffer, 0, data.Length - first);
                length += data.Length;
            }
        }

        public int GetLength()
        {
            lock (buffer)
            {
                return length;
            }
        }

        /// <summary>
        /// Returns a byte[] of count bytes, or of all that is held when fewer are.
        /// </summary>
        public object Read(int count)
        {
            lock (buffer)
            {
                byte[] data = new byte[Math.Min(count, length)];
                int first = Math.Min(data.Length, buffer.Length - head);
                Array.Copy(buffer, head, data, 0, first);
                Array.Copy(buffer, 0, data, first, data.Length - first);
                head = (head + data.Length) % buffer.Length;
                length -= data.Length;
                return data;
            }
        }
    }
}
