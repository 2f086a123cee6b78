/*
 * Holds a pair of pinned source and destination byte arrays, registered with a native conversion
 * stream through one prepared stream header. ConvertData copies caller bytes into the source array
 * and runs one conversion. It returns the produced bytes and records the unconsumed source tail,
 * which the owning stream reads through GetUnusedSrcData. The header is prepared once in the
 * constructor and unprepared in Dispose, and both steps need the owner's stream handle to still be
 * open.
 */
using System;
using System.Runtime.InteropServices;

namespace AudioCodecManager
{
    internal class ACMConvertStreamHeader : IDisposable
    {
        /// <summary>
        /// Shared across all instances: counts of conversions that produced output and of
        /// conversions that threw.
        /// </summary>
        public static int succ = 0;
        public static int fail = 0;

        private int maxHeaderSize = 0;

        private ACMConvertStream convertStream;

        /// <summary>
        /// Native structure kept for the object's lifetime and passed by reference to prepare,
        /// convert and unprepare.
        /// </summary>
        private ACM_Native.ACMStreamHeader header = new ACM_Native.ACMStreamHeader();
        private byte[] srcData;
        /// <summary>
        /// Pinned so the address stored in the native header stays valid until Dispose frees the
        /// handle.
        /// </summary>
        private GCHandle srcHandle;

        private byte[] dstData;
        private GCHandle dstHandle;

        private bool isDisposed = false;


        private byte[] unusedSrcData = new byte[0];
        public ACMConvertStreamHeader(ACMConvertStream convertStream, uint srcSize, uint dstSize)
        {
            if (dstSize == 0)
            {
            }
            this.convertStream = convertStream;
            srcData = new byte[srcSize];
            srcHandle = GCHandle.Alloc(srcData, GCHandleType.Pinned);

            dstData = new byte[dstSize];
            dstHandle = GCHandle.Alloc(dstData, GCHandleType.Pinned);
            Prepare();
        }

        private void Prepare()
        {

            lock (this)
            {
                header.cbStruct = (uint)Marshal.SizeOf(header); //84 bytes in a 32-bit process
                header.fdwStatus = 0;
                // The header points straight into the pinned arrays, so converted bytes land in
                // dstData with no extra copy.
                header.srcData = srcHandle.AddrOfPinnedObject();
                header.cbSrcLength = (uint)srcData.Length;
                header.dstData = dstHandle.AddrOfPinnedObject();
                header.cbDstLength = (uint)dstData.Length;

                ACMErrorException.ThrowIfError("acmStreamPrepareHeader", ACM_Native.acmStreamPrepareHeader(convertStream.handle, ref header, 0));
            }
        }

        private void Unprepare()
        {
            lock (this)
            {
                // Pointers and lengths are reset to the prepared values before unpreparing,
                // because ConvertData shrinks cbSrcLength to the bytes in use.
                header.srcData = srcHandle.AddrOfPinnedObject();
                header.cbSrcLength = (uint)srcData.Length;
                header.dstData = dstHandle.AddrOfPinnedObject();
                header.cbDstLength = (uint)dstData.Length;

                ACMErrorException.ThrowIfError("acmStreamUnprepareHeader", ACM_Native.acmStreamUnprepareHeader(convertStream.handle, ref header, 0));
            }
        }

        public byte[] ConvertData(byte[] previousData, byte[] newData, ACM_Native.ACMStreamConvertFlags streamConvertFlags)
        {
            lock (this)
            {
                uint newUsageSize = (uint)(previousData.Length + newData.Length);

                // The joined input must fit the prepared source array. MakeHeader sizes the array
                // to at least this sum before calling.
                if (newUsageSize > srcData.Length)
                {
                    throw new Exception("Source buffer not large enough to hold both buffers");
                }

                // Leftover bytes go first, so the codec sees one continuous stream.
                Buffer.BlockCopy(previousData, 0, srcData, 0, previousData.Length);
                Buffer.BlockCopy(newData, 0, srcData, previousData.Length, newData.Length);

                try
                {
                    // Only the filled part of the source array is offered. The used counters are
                    // cleared so the results reflect this call alone.
                    header.cbSrcLength = newUsageSize;
                    header.cbSrcLengthUsed = 0;
                    header.cbDstLengthUsed = 0;

                    ACMErrorException.ThrowIfError("acmStreamConvert", ACM_Native.acmStreamConvert(
                        convertStream.handle,
                        ref header,
                        streamConvertFlags
                        ));

                    byte[] retval = new byte[header.cbDstLengthUsed];
                    Buffer.BlockCopy(dstData, 0, retval, 0, retval.Length);

                    // Bytes past cbSrcLengthUsed were not consumed. For example, 22150 bytes
                    // offered with 22080 used leaves a 70-byte tail.
                    unusedSrcData = new byte[header.cbSrcLength - header.cbSrcLengthUsed];
                    Buffer.BlockCopy(srcData, (int)header.cbSrcLengthUsed, unusedSrcData, 0, unusedSrcData.Length);

                    succ++;
                    return retval;
                }
                catch (Exception)
                {
                    // Any failure, including a native error, is counted, and the method falls
                    // through to return null, leaving unusedSrcData unchanged.
                    fail++;
                }
                finally
                {

                }

                return null;
            }
        }

        /// <summary>
        /// Returns the tail stored by the latest successful ConvertData.
        /// </summary>
        public byte[] GetUnusedSrcData()
        {
            lock (ACM_Native.ACM_Lock)
            {
                return unusedSrcData;
            }
        }

        ~ACMConvertStreamHeader()
        {
            try
            {
                Dispose();
            }
            catch { }
        }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            // Unprepare runs before the handles are freed, because the native header still points
            // at both arrays.
            Unprepare();

            srcHandle.Free();
            dstHandle.Free();
        }
    }
}
