/*
 * Owns one native conversion stream between two wave formats and feeds it successive byte buffers.
 * Each call joins the source bytes left over from the previous call with the new data. It grows
 * the single ACMConvertStreamHeader when that total exceeds the header's buffer, converts with
 * block alignment, and keeps whatever the codec did not consume for next time. Calls on one
 * instance are serialized by locking on it, and Dispose releases the header before closing the
 * stream.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace AudioCodecManager
{
    public class ACMConvertStream : IDisposable
    {
        /// <summary>
        /// Native stream handle, read by ACMConvertStreamHeader for prepare, convert and unprepare.
        /// </summary>
        internal IntPtr handle;
        private bool isDisposed = false;

        public static int StreamCounter = 0;

        /// <summary>
        /// Source bytes the previous conversion did not consume; they are placed in front of the
        /// next input.
        /// </summary>
        private byte[] previousUnusedData = new byte[0];
        private bool isFirstDataConvert = true;

        private ACMConvertStreamHeader header = null;
        private uint headerSize = 0;

        private static Dictionary<uint, uint> acmStreamSizeHash = new Dictionary<uint, uint>();
        
        public ACMConvertStream(ACM_Native.WaveFormatEx src, ACM_Native.WaveFormatEx dst)
        {
            ACMErrorException.ThrowIfError("acmStreamOpen", ACM_Native.acmStreamOpen(
                ref handle,
                IntPtr.Zero,
                ref src,
                ref dst,
                IntPtr.Zero,
                IntPtr.Zero,
                new GCHandle(),
                ACM_Native.StreamOpenFlags.ACM_STREAMOPENF_NONREALTIME
                ));
            isFirstDataConvert = true;
            // The first header holds one second of source audio, for example 22050 bytes for
            // 16-bit mono at 11025 Hz.
            MakeHeader((uint)src.nAvgBytesPerSec);
        }
        public static int count = 0;
        public byte[] ConvertData(byte[] data)
        {
            byte[] retval;

            lock (this)
            {
                // The header grows but never shrinks. With 100 leftover bytes and 22050 new ones
                // against a 22050-byte header, a new 22150-byte header replaces it.
                MakeHeader((uint)(previousUnusedData.Length + data.Length));

                if (header != null)
                {

                    ACM_Native.ACMStreamConvertFlags flags = ACM_Native.ACMStreamConvertFlags.ACM_STREAMCONVERTF_BLOCKALIGN;
                    // The start flag is sent only on the first conversion, so later calls continue
                    // the same stream.
                    if (isFirstDataConvert)
                        flags |= ACM_Native.ACMStreamConvertFlags.ACM_STREAMCONVERTF_START;

                    retval = header.ConvertData(previousUnusedData, data, flags);


                    previousUnusedData = header.GetUnusedSrcData();



                    isFirstDataConvert = false;
                    return retval;
                }
                else
                {
                    return new byte[0];
                }
            }
        }

        /// <summary>
        /// The old header is disposed (unprepared and unpinned) before its replacement is prepared.
        /// The destination size comes from the stream for the requested source size.
        /// </summary>
        private void MakeHeader(uint srcSize)
        {
            if (header == null || headerSize < srcSize)
            {
                if (header != null)
                    header.Dispose();
                uint destSize = GetDestStreamSize(srcSize);
                header = new ACMConvertStreamHeader(this, srcSize, destSize);

                headerSize = srcSize;
            }
        }

        private uint GetDestStreamSize(uint srcSize)
        {
            uint sz = (uint)0;
            // The SOURCE flag asks how many destination bytes srcSize source bytes can produce.
            ACM_Native.acmStreamSize(handle, srcSize, ref sz, ACM_Native.StreamSizeFlags.ACM_STREAMSIZEF_SOURCE);
            return sz;
        }

        ~ACMConvertStream()
        {
            try
            {
                Dispose();
            }
            catch { }
        }
        public void Dispose()
        {
            if (isDisposed)
                return;
            isDisposed = true;
            GC.SuppressFinalize(this);
            // The header goes first, because unpreparing it needs the stream handle that is still
            // open here.
            if (header != null)
                header.Dispose();
            ACMErrorException.ThrowIfError("acmStreamClose", ACM_Native.acmStreamClose(handle, (uint)0));
        }
    }
}
