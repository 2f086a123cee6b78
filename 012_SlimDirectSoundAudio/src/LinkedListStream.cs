using System;
using System.Collections.Generic;
using System.Linq;
using SlimDirectSoundAudio;
using System.IO;

namespace SlimDirectSoundAudio
{
    /// <summary>
    /// Stream that stores bytes linked in a list. It is a FIFO stream.
    /// </summary>
    public class LinkedListStream : Stream
    {
        /// <summary>
        /// A list for storing nodes.
        /// </summary>
        private readonly LinkedList<ByteArrayNode> list;

        /// <summary>
        /// The current length of the stream.
        /// </summary>
        private int length;

        /// <summary>
        /// Creates an instance of a LinkedListStream.
        /// </summary>
        public LinkedListStream()
        {
            list = new LinkedList<ByteArrayNode>();
        }

        /// <summary>
        /// Writes the entire array into the stream.
        /// </summary>
        /// <param name="bytes"></param>
        public void Write(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException("Byte array cannot be null.");
            }
            Write(bytes, bytes.Length);
        }

        /// <summary>
        /// Writes part of the given array into the stream.
        /// </summary>
        /// <param name="bytes">The array that contains the bytes to write.</param>
        /// <param name="length">The amount of bytes to write.</param>
        public void Write(byte[] bytes, int length)
        {
            Write(bytes, 0, length);
        }

        /// <summary>
        /// Writes part of the given array into the stream.
        /// </summary>
        /// <param name="bytes">The array that contains the bytes to write.</param>
        /// <param name="offset">Read start position within the array.</param>
        /// <param name="length">The amount of bytes to write.</param>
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
            // offset + length must fit inside the source array.
            if (offset + length > bytes.Length)
            {
                throw new ArgumentOutOfRangeException("Length to write exceeds array length.");
            }
            if (bytes.Length > 0)
            {
                //Get a new chunk for the node if copy is true.
                if (copy)
                {
                    // Copying detaches the stream from the caller's array. With copy false, the
                    // caller's array is kept by reference and must not change until it has been
                    // read.
                    var newChunk = new byte[length];
                    Array.Copy(bytes, offset, newChunk,0, length);
                    bytes = newChunk;
                    offset = 0;
                }
                // length always equals the sum of the node lengths.
                this.length += length;
                var node = new ByteArrayNode(bytes, offset, length);
                list.AddLast(node);
            }
        }

        #region Stream implementation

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

        /// <summary>
        /// Nothing to flush, because data only lives in the node list.
        /// </summary>
        public override void Flush()
        {
        }

        /// <summary>
        /// Clears all buffers for this instance.
        /// </summary>
        public void Clear()
        {
            Flush();
            list.Clear();
            length = 0;
        }


        /// <summary>
        /// Bytes written but not yet read. Read lowers it and Peek leaves it unchanged.
        /// </summary>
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

        /// <summary>
        /// Copies all that remains of a node. The caller has already unlinked it.
        /// </summary>
        private void consumeNode(ByteArrayNode node, byte[] buffer, int offset)
        {
            Array.Copy(node.bytes, node.offset, buffer, offset, node.length);
        }

        /// <summary>
        /// Partial read: the node stays at the head with its window moved forward. A 10-byte node
        /// read for 4 bytes keeps offset+4 and length 6.
        /// </summary>
        private void splitNode(ByteArrayNode node, byte[] buffer, int offset, int count)
        {
            Array.Copy(node.bytes, node.offset, buffer, offset, count);
            node.offset += count;
            node.length -= count;
        }

        /// <summary>
        /// Reads from the internal buffer into the given byte array.
        /// </summary>
        /// <param name="buffer">The Bytearray to read into.</param>
        /// <returns></returns>
        public int Read(byte[] buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("Read buffer cannot be null.");
            }
            return Read(buffer, buffer.Length);
        }

        /// <summary>
        /// Reads from the internal buffer into the given byte array.
        /// </summary>
        /// <param name="buffer">The Bytearray to read into.</param>
        /// <param name="length">The length to read.</param>
        public int Read(byte[] buffer, int length)
        {
            return Read(buffer, 0, length);
        }

        /// <summary>
        /// Reads from the internal buffer into the given byte array.
        /// </summary>
        /// <param name="buffer">The Bytearray to read into.</param>
        /// <param name="offset">Read start position within the array.</param>
        /// <param name="count">The amount of bytes to read.</param>
        /// <returns></returns>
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
            int currPos = offset;
            int end = offset + count;
            // Nodes are consumed from the front in write order. The loop ends when the target
            // range is full or the list is empty, so the result can be less than count, and is 0
            // when nothing is queued.
            while (list.Count > 0 && currPos < end)
            {
                var last = list.First;
                var node = last.Value;
                int diff = end - currPos;
                if (node.length <= diff)
                {
                    list.RemoveFirst();
                    consumeNode(node, buffer, currPos);
                    currPos += node.length;
                }
                else
                {
                    splitNode(node, buffer, currPos, diff);
                    currPos += diff;
                }
            }
            int val = (currPos - offset);
            // Keeps length in step with the bytes actually removed.
            length -= val;
            return val;
        }

        /// <summary>
        /// Peeks into the byte stream.
        /// </summary>
        /// <param name="buffer">The buffer to write the peek into.</param>
        /// <returns></returns>
        public int Peek(byte[] buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("Peek buffer cannot be null.");
            }
            return Peek(buffer, buffer.Length);
        }

        /// <summary>
        /// Peeks into the byte stream.
        /// </summary>
        /// <param name="buffer">The buffer to write the peek into.</param>
        /// <param name="length">Length to peek.</param>
        /// <returns></returns>
        public int Peek(byte[] buffer, int length)
        {
            return Peek(buffer, 0, length);
        }

        /// <summary>
        /// Peeks into the byte stream.
        /// </summary>
        /// <param name="buffer">The buffer to write the peek into.</param>
        /// <param name="offset">Offset in the target buffer.</param>
        /// <param name="length">Length to peek.</param>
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
            // Copies the same bytes Read would return, but leaves the nodes and length untouched.
            int currPos = 0;
            for(var node = list.First; node != null && currPos < length; )
            {
                var bNode = node.Value;
                int diff = length - currPos;
                int count = 0;
                if (bNode.length <= diff)
                {
                    count = bNode.length;
                }
                else
                {
                    count = diff;
                }
                node = node.Next;
                Array.Copy(bNode.bytes, bNode.offset, buffer, offset + currPos, count);
                currPos += count;
            }
            return currPos;
        }

        #endregion

        #region Unimplemented Methods

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException("Stream not seekable.");
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException("Stream not seekable.");
        }

        #endregion
    }
}
