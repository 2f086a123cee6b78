/*
 * Queues byte writes in memory and has a timer copy them to an underlying stream in batches. Write
 * only appends a buffer record to a shared list under that list's lock. Flush runs on each timer
 * tick, every half second by default, or when called directly. It swaps the list out, writes each
 * record in order, then flushes the stream. The list lock guards queued writes and the closed
 * flag, while the stream lock keeps flushes and the final close from overlapping. Close marks the
 * object closed, stops the timer, drains what is left and closes the stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Shared;
using System.Timers;
using FileLogLib;

namespace Shared
{
    /// <summary>
    /// An asynchronous write to file abstraction layer.
    /// 
    /// Writes to memory and flushes to disk thereafter in another thread.
    /// 
    /// Useful for high speed log requirements where high speed logging is needed but we
    /// don't want the constant overhead of a FileWrite.
    /// </summary>
    public class AsyncFileStream : IDisposable
    {
        /// <summary>
        /// One queued write: the array plus the start and count of bytes that Flush passes to
        /// Stream.Write.
        /// </summary>
        private class BufferWrapper
        {
            public byte[] data;
            public int offset;
            public int length;

            public BufferWrapper(byte[] data)
                : this(data, 0, data.Length)
            {
            }

            public BufferWrapper(byte[] data, int offset, int length)
            {
                this.data = data;
                this.offset = offset;
                this.length = length;
            }
        }

        private readonly List<BufferWrapper> buffers;
        private readonly Stream stream;
        private readonly System.Threading.Timer timer;

        /// <summary>
        /// Creates or truncates the file at path and holds it exclusively for writing, with a
        /// 1024-byte file buffer.
        /// </summary>
        public AsyncFileStream(string path)
            : this(new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None, 1024, false))
        {
        }

        public AsyncFileStream(Stream stream)
            : this(stream, TimeSpan.FromSeconds(.5))
        {
        }

        public AsyncFileStream(Stream stream, TimeSpan flushFrequency)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("Stream cannot be null.");
            }

            if (flushFrequency <= TimeSpan.Zero)
            {
                throw new ArgumentOutOfRangeException("Flush frequency cannot be negative or zero.");
            }

            buffers = new List<BufferWrapper>();
            this.stream = stream;
            // A due time of zero makes the first flush run at once, then every flushFrequency
            // after.
            timer = new System.Threading.Timer(timercallback, null, TimeSpan.Zero, flushFrequency);

            IsClosed = false;
        }

        public bool IsClosed { get; private set; }

        /// <summary>
        /// Runs on a thread-pool thread at each tick; only IOException is caught and logged here.
        /// </summary>
        private void timercallback(object state)
        {
            try
            {
                Flush();
            }
            catch (IOException e)
            {
                FileLog.Error("AsyncFileStream.timercallback: Exception flusing async file stream " + e);
            }
        }

        /// <summary>
        /// Always copies, so the caller may reuse the array at once; an empty array queues nothing.
        /// </summary>
        public void Write(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("Data cannot be null.");
            }

            if (data.Length > 0)
            {
                Write(data, 0, data.Length, true);
            }
        }

        /// <summary>
        /// With copy false the caller's array is queued as is, so any change made to it before the
        /// next flush shows up in the written bytes.
        /// </summary>
        public void Write(byte[] data, bool copy)
        {
               if (data == null)
            {
                throw new ArgumentNullException("Data cannot be null.");
            }

               if (data.Length > 0)
               {
                   Write(data, 0, data.Length, copy);
               }
        }

        public void Write(byte[] data, int index, int length)
        {
            if (data == null)
            {
                throw new ArgumentNullException("Data cannot be null.");
            }

            if (data.Length > 0)
            {
                Write(data, index, length, true);
            }
        }

        /// <summary>
        /// Example: index 2, length 3, copy true queues a new 3-byte array holding data[2..4]; with
        /// copy false the record points at data itself with offset 2. The copy is made before the
        /// lock is taken, so the lock covers only the list add.
        /// </summary>
        public void Write(byte[] data, int index, int length, bool copy)
        {
            // Early check; it is repeated under the buffer lock so no write lands after Close.
            if (IsClosed)
            {
                throw new StreamClosedException("Cannot write to closed stream.");
            }

            if (data == null)
            {
                throw new ArgumentNullException("Data cannot be null.");
            }

            if (index + length > data.Length)
            {
                throw new IndexOutOfRangeException("Write range exceeded buffer length.");
            }

            BufferWrapper buffer = null;

            if (copy)
            {
                byte[] bufferData = new byte[length];
                Array.Copy(data, index, bufferData, 0, length);
                buffer = new BufferWrapper(bufferData);
            }
            else
            {
                buffer = new BufferWrapper(data, index, length);
            }

            lock (buffers)
            {
                if (IsClosed)
                {
                    throw new StreamClosedException("Cannot write to closed stream.");
                }

                buffers.Add(buffer);
            }
        }

        /// <summary>
        /// The stream lock is held for the whole batch, so two flushes, or a flush and Close, never
        /// interleave writes. Writers wait only while the list is swapped, not during I/O. Nothing
        /// is written or flushed when no records are queued.
        /// </summary>
        public void Flush()
        {
            if (stream != null)
            {
                lock (stream)
                {
                    BufferWrapper[] bufferCopy = CopyAndClearBuffers();
                    if (bufferCopy != null && bufferCopy.Length > 0)
                    {
                        foreach (var buffer in bufferCopy)
                        {
                            stream.Write(buffer.data, buffer.offset, buffer.length);
                        }

                        stream.Flush();
                    }
                }
            }
        }

        /// <summary>
        /// Takes and empties the list in one step under its lock, so a concurrent Write lands
        /// either in this batch or the next.
        /// </summary>
        private BufferWrapper[] CopyAndClearBuffers()
        {
            if (buffers != null)
            {
                lock (buffers)
                {
                    var bufferCopy = buffers.ToArray();
                    buffers.Clear();
                    return bufferCopy;
                }
            }

            return null;
        }

        /// <summary>
        /// Setting IsClosed under the list lock makes a racing Write throw rather than add after
        /// the final drain. Only then is the timer disposed and the last Flush run, before the
        /// stream is closed.
        /// </summary>
        public void Close()
        {
            GC.SuppressFinalize(this);

            lock (buffers)
            {
                IsClosed = true;
            }

            if (timer != null) timer.Dispose();

            Flush();

            if (stream != null)
            {
                lock (stream)
                {
                    stream.Close();
                }
            }
        }

        public void Dispose()
        {
            Close();
        }

        ~AsyncFileStream()
        {
            if (buffers != null) Dispose();
        }
    }

    /// <summary>
    /// Exception thrown when attempting to write to a closed stream
    /// </summary>
    public class StreamClosedException : Exception
    {
        public StreamClosedException(string msg) : base(msg)
        {
        }
    }
}
