using System;
using System.Collections.Generic;
using System.IO;

namespace Shared
{
	/// <summary>
    /// A memory stream implemented with a doubly linked list. This stream will allow writing of arbitrary length, and reading of
    /// arbitrary length. The writing process is optimized to allow very, very fast and lock free appending because it is done
    /// at the end of the stream.
    /// 
    /// It is a very simple "append only" kinda stream because you can't seek anywhere, and when reading the stream, it reads
    /// then removes the data. So this is really more of a buffer, but it is implemented with the Stream object so that we can avoid
    /// using a MemoryStream, which will incur a lot more overhead when writing to it.
    /// 
    /// When writing to the stream, it will create a node that contains an array of bytes and append it to the end, which is very very
    /// fast and lock free. When reading, it will remove full nodes from the head until it has read the required number of bytes to
    /// satisfy the Read request.
	/// </summary>
    public class LinkedListStream : Stream
    {
        /// <summary>
        /// Sequence of byte slices; reads consume from the head and writes append at the tail. No
        /// locking is done here.
        /// </summary>
        private readonly LinkedList<ByteArrayNode> list;
        /// <summary>
        /// Total unread bytes across all nodes.
        /// </summary>
        private int length;

        public LinkedListStream()
        {
            list = new LinkedList<ByteArrayNode>();
        }

        public void Write(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException("Byte array cannot be null.");
            }

            Write(bytes, bytes.Length);
        }

        public void Write(byte[] bytes, int length)
        {
            Write(bytes, 0, length);
        }

        public override void Write(byte[] bytes, int offset, int length)
        {
            Write(bytes, offset, length, true);
        }

        public void Write(byte[] bytes, int offset, int length, bool copy)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException("Byte array cannot be null.");
            }

            // Negative offset or length is not checked here; Array.Copy or a later read then
            // fails.
            if (offset + length > bytes.Length)
            {
                throw new ArgumentOutOfRangeException("Length to write exceeds array length.");
            }

            // The test is on the array, not the count, so a zero-length write from a non-empty
            // array still adds an empty node.
            if (bytes.Length > 0)
            {
                // With copy false the node keeps a reference to the caller's array, so later
                // changes to that array show up in reads.
                if (copy)
                {
                    byte[] b2 = new byte[length];
                    Array.Copy(bytes, offset, b2, 0, length);
                    bytes = b2;
                    offset = 0;
                }

                this.length += length;
                ByteArrayNode arrayNode = new ByteArrayNode(bytes, offset, length);
                list.AddLast(arrayNode);
            }
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return true; }
        }

        public override void Flush()
        {
        }

        public void Clear()
        {
            Flush();
            list.Clear();
            length = 0;
        }

        public override long Length
        {
            get { return length; }
        }

        public override long Position
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        private void consumeNode(ByteArrayNode node, byte[] buffer, int offset)
        {
            Array.Copy(node.bytes, node.offset, buffer, offset, node.length);
        }

        /// <summary>
        /// Takes the first count bytes and moves the node forward, so the rest stays at the head
        /// for the next read.
        /// </summary>
        private void splitNode(ByteArrayNode node, byte[] buffer, int offset, int count)
        {
            Array.Copy(node.bytes, node.offset, buffer, offset, count);
            node.offset += count;
            node.length -= count;
        }

        public int Read(byte[] buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("Read buffer cannot be null.");
            }

            return Read(buffer, buffer.Length);
        }

        public int Read(byte[] buffer, int length)
        {
            return Read(buffer, 0, length);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("Read buffer cannot be null.");
            }

            if (offset + count > buffer.Length)
            {
                throw new ArgumentOutOfRangeException("Read length exceeds buffer size");
            }

            int bufferPosition = offset;
            // Despite its name, this is the end index of the destination range: offset 4, count 10
            // gives 14.
            int bufferLeft = offset + count;

            while(list.Count > 0 && bufferPosition < bufferLeft)
            {
                LinkedListNode<ByteArrayNode> node = list.First;
                ByteArrayNode array = node.Value;
                int bytesEmpty = bufferLeft - bufferPosition;

                // A whole node fits: drop it. Otherwise copy only the part that fits and keep the
                // remainder.
                if(array.length <= bytesEmpty)
                {
                    list.RemoveFirst();
                    consumeNode(array, buffer, bufferPosition);
                    bufferPosition += array.length;
                }
                else
                {
                    splitNode(array, buffer, bufferPosition, bytesEmpty);
                    bufferPosition += bytesEmpty;
                }
            }

            // Can be less than count, and is 0 when the stream is empty; the read never blocks.
            int read = bufferPosition - offset;
            length -= read;

            return read;
        }

        public int Peek(byte[] buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("Peek buffer cannot be null.");
            }

            return Peek(buffer, buffer.Length);
        }

        public int Peek(byte[] buffer, int length)
        {
            return Peek(buffer, 0, length);
        }

        /// <summary>
        /// Same copy as Read but nodes are left untouched, and Length is not changed.
        /// </summary>
        public int Peek(byte[] buffer, int offset, int length)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("Peek buffer cannot be null.");
            }

            if (offset + length > buffer.Length)
            {
                throw new ArgumentOutOfRangeException("Read length exceeds buffer size");
            }

            int read = 0;

            LinkedListNode<ByteArrayNode> node = list.First;

            while (node != null && read < length)
            {
                ByteArrayNode array = node.Value;
                int bytesEmpty = length - read;

                int bytesCopied;
                if (array.length <= bytesEmpty)
                {
                    bytesCopied = array.length;
                }
                else
                {
                    bytesCopied = bytesEmpty;
                }

                // Moves on before copying; a node larger than the space left is only partly
                // copied, and the loop ends there.
                node = node.Next;
                Array.Copy(array.bytes, array.offset, buffer, offset + read, bytesCopied);
                read += bytesCopied;
            }

            return read;
        }

        #region NotSupported
        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException("Stream not seekable.");
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException("Stream not seekable.");
        }
        #endregion NotSupported
    }
}
