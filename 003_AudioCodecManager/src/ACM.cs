/*
 * Wraps the Audio Compression Manager enumeration and query calls as static methods that return
 * managed arrays or structs. The three enumerators share one pattern. A List is wrapped in a
 * GCHandle and passed as the instance value of the native enum call. A static callback recovers it
 * and appends one item per invocation, and the handle is freed once the call returns.
 * GetFormatList and FormatSuggest first ask FormatTagDetails, through GetLargestFormatSize, how
 * large a format structure can get, so native code has room to write it. Native status codes
 * become exceptions through ACMErrorException.ThrowIfError.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace AudioCodecManager
{
    public class ACM
    {
        static ACM()
        {

        }

        /// <summary>
        /// Driver details are collected by the callback during the synchronous acmDriverEnum call,
        /// so the list is complete when the call returns and the handle can be freed.
        /// </summary>
        public static ACM_Native.ACMDriverDetails[] GetDriversList()
        {
            List<ACM_Native.ACMDriverDetails> list = new List<ACM_Native.ACMDriverDetails>();
            GCHandle listHandle = GCHandle.Alloc(list);
            ACMErrorException.ThrowIfError("acmDriverEnum", ACM_Native.acmDriverEnum(DriverEnumCallback, listHandle, 0));
            listHandle.Free();
            return list.ToArray();
        }

        /// <summary>
        /// Invoked once per installed driver. It sets cbStruct so the native call knows how much of
        /// the structure it may fill, then appends the details. Returning 1 lets the enumeration
        /// continue to the next driver.
        /// </summary>
        private static int DriverEnumCallback(IntPtr hadid, GCHandle dwInstance, uint fdwSupport)
        {
            List<ACM_Native.ACMDriverDetails> lst = dwInstance.Target as List<ACM_Native.ACMDriverDetails>;
            ACM_Native.ACMDriverDetails driverDetails = new ACM_Native.ACMDriverDetails();
            driverDetails.cbStruct = (uint)Marshal.SizeOf(driverDetails);
            ACMErrorException.ThrowIfError("acmDriverDetails", ACM_Native.acmDriverDetails(hadid, ref driverDetails, 0));
            lst.Add(driverDetails);
            return 1;
        }

        public static ACM_Native.ACMFormatTagDetails[] GetTagFormatsList()
        {
            ACM_Native.ACMFormatTagDetails formatTagDetails = new ACM_Native.ACMFormatTagDetails();
            // The template passed to acmFormatTagEnum must carry cbStruct, and IntPtr.Zero as the
            // driver means tags from all drivers are reported.
            formatTagDetails.cbStruct = (uint)Marshal.SizeOf(formatTagDetails);
            List<ACM_Native.ACMFormatTagDetails> list = new List<ACM_Native.ACMFormatTagDetails>();
            GCHandle listHandle = GCHandle.Alloc(list);
            ACMErrorException.ThrowIfError("acmFormatTagEnum", ACM_Native.acmFormatTagEnum(IntPtr.Zero, ref formatTagDetails, FormatTagEnumCallback, listHandle, 0));
            listHandle.Free();
            return list.ToArray();
        }

        /// <summary>
        /// The native side passes a filled structure for each tag, and it is added to the list by
        /// value.
        /// </summary>
        private static int FormatTagEnumCallback(IntPtr hadid, ref ACM_Native.ACMFormatTagDetails afd, GCHandle dwInstance, uint fdwSupport)
        {
            List<ACM_Native.ACMFormatTagDetails> lst = dwInstance.Target as List<ACM_Native.ACMFormatTagDetails>;
            lst.Add(afd);
            return 1;
        }

        public static FormatDetails[] GetFormatList(ushort tagId)
        {
            uint largestFormat = GetLargestFormatSize(tagId);

            ACM_Native.ACMFormatDetails formatDetails = new ACM_Native.ACMFormatDetails();
            ACM_Native.WaveFormatEx wfx = new ACM_Native.WaveFormatEx();

            // The buffer must hold the largest format of any tag (tag 0 with the largest-size
            // query) and never be smaller than the managed WaveFormatEx that is marshalled into it
            // next.
            uint wfxSize = Math.Max(GetLargestFormatSize(0), (uint)Marshal.SizeOf(typeof(ACM_Native.WaveFormatEx)));
            IntPtr pWfx = Marshal.AllocHGlobal((int)wfxSize);
            // With ACM_FORMATENUMF_WFORMATTAG, only formats whose tag matches the one written into
            // this buffer are enumerated.
            wfx.wFormatTag = (short)tagId;

            Marshal.StructureToPtr(wfx, pWfx, false);

            formatDetails.cbStruct = (uint)Marshal.SizeOf(formatDetails);
            formatDetails.dwFormatTag = tagId;
            formatDetails.cbwfx = wfxSize;
            formatDetails.pwfx = pWfx;
            List<FormatDetails> list = new List<FormatDetails>();
            GCHandle listHandle = GCHandle.Alloc(list);
            ACMErrorException.ThrowIfError("acmFormatEnum", ACM_Native.acmFormatEnum(IntPtr.Zero, ref formatDetails, FormatEnumCallback, listHandle, ACM_Native.FormatEnumFlags.ACM_FORMATENUMF_WFORMATTAG));

            // The unmanaged buffer is needed only while acmFormatEnum runs, so it is released
            // right after.
            Marshal.FreeHGlobal(pWfx);
            GC.KeepAlive(pWfx);
            GC.KeepAlive(wfx);
            GC.KeepAlive(formatDetails);

            listHandle.Free();

            return list.ToArray();
        }

        /// <summary>
        /// Copies the index, tag and name out of the native details. No pointer into pwfx is kept,
        /// because that buffer is freed when GetFormatList returns.
        /// </summary>
        private static int FormatEnumCallback(IntPtr hadid, ref ACM_Native.ACMFormatDetails pafd, GCHandle dwInstance, uint fdwSupport)
        {
            List<FormatDetails> lst = dwInstance.Target as List<FormatDetails>;
            FormatDetails fd = new FormatDetails();
            fd.Index = pafd.dwFormatIndex;
            fd.Tag = pafd.dwFormatTag;
            fd.Name = pafd.szFormat;
            lst.Add(fd);
            return 1;
        }

        public static int GetMetrics(ACM_Native.ACMMetricEnum metric)
        {

            // IntPtr.Zero as the object handle asks for a system-wide metric, which is written
            // into result.
            int result = 0;
            ACMErrorException.ThrowIfError("acmMetrics", ACM_Native.acmMetrics(IntPtr.Zero, metric, ref result));

            return result;
        }

        public static ACM_Native.WaveFormatEx FormatSuggest(ACM_Native.WaveFormatEx srcFormat, ushort dstFormatTag)
        {
            ACM_Native.WaveFormatEx dstFormat = new ACM_Native.WaveFormatEx();
            dstFormat.wFormatTag = (short)dstFormatTag;
            // The size passed is the smaller of the tag's largest format and the managed struct,
            // so the driver is never told it may write past dstFormat. The tag set above, together
            // with the WFORMATTAG flag, limits the suggestion to that tag, for example 49 in the
            // tests.
            uint maxFormatSize = Math.Min(GetLargestFormatSize(dstFormatTag), (uint)Marshal.SizeOf(typeof(ACM_Native.WaveFormatEx)));
            ACMErrorException.ThrowIfError("acmFormatSuggest", ACM_Native.acmFormatSuggest(
                IntPtr.Zero,
                ref srcFormat,
                ref dstFormat,
                (int)maxFormatSize,
                ACM_Native.FormatSuggestFlags.ACM_FORMATSUGGESTF_WFORMATTAG));
            return dstFormat;
        }

        public static ACM_Native.ACMFormatTagDetails FormatTagDetails(uint tagId, bool largestSize)
        {
            ACM_Native.ACMFormatTagDetails formatTag = new ACM_Native.ACMFormatTagDetails();
            formatTag.cbStruct = (uint)Marshal.SizeOf(formatTag);
            formatTag.dwFormatTag = tagId;
            // With largestSize, the native call fills in details for the tag's format with the
            // biggest structure. Without it, the call describes the tag named in dwFormatTag.
            ACM_Native.FormatTagDetailsEnum flags = (largestSize ? ACM_Native.FormatTagDetailsEnum.ACM_FORMATTAGDETAILSF_LARGESTSIZE : ACM_Native.FormatTagDetailsEnum.ACM_FORMATTAGDETAILSF_FORMATTAG);
            ACM_Native.acmFormatTagDetails(IntPtr.Zero, ref formatTag, flags);
            return formatTag;
        }

        /// <summary>
        /// Passing tag 0 yields the largest size across all tags, which GetFormatList relies on to
        /// size its buffer.
        /// </summary>
        public static uint GetLargestFormatSize(uint tagId)
        {
            ACM_Native.ACMFormatTagDetails tagDetails = FormatTagDetails(tagId, true);
            return tagDetails.cbFormatSize;

        }

    }
}
