/*
 * Declares the native side of the audio codec wrappers: constants, structures and callback types
 * laid out to match the msacm32.dll API, plus extern functions bound to that library. Nothing here
 * does work on its own. ACM expects each structure's cbStruct to hold its size before the
 * structure is passed by ref, and each call's MMRESULT can be checked with
 * ACMErrorException.ThrowIfError. Stream conversion follows the ACM order: open a stream, prepare
 * a header, convert, unprepare the header, then close the stream.
 */
using System;
using System.Runtime.InteropServices;

namespace AudioCodecManager
{
    /// <summary>
    /// P/Invoke declarations for msacm32.dll: the functions, structures, flags and callbacks the
    /// wrappers use. Every function returns an MMRESULT, 0 on success.
    /// </summary>
    public static class ACM_Native
    {
        /// <summary>
        /// Every DllImport below names this library; the loader resolves it the first time one of
        /// the functions is called.
        /// </summary>
        private const string ACM_DLL = "msacm32.dll";

        /// <summary>
        /// Shared lock object for reading unused source data from stream headers.
        /// </summary>
        public static object ACM_Lock = new object();

        /// <summary>
        /// GSM 6.10 is the only format tag declared here.
        /// </summary>
        public enum WaveFormatTag : ushort
        {
            GSM610 = 0x0031
        }

        /// <summary>
        /// The same tag under the WAVE_FORMAT_ name of the Windows headers.
        /// </summary>
        public enum WAVE_FORMAT : ushort
        {
            GSM610 = 0x0031
        }

        /// <summary>
        /// Each value selects what acmMetrics writes into the int passed by ref, such as a count of
        /// drivers or the largest format size.
        /// </summary>
        public enum ACMMetricEnum : uint
        {
            ACM_METRIC_COUNT_DRIVERS = 1,
            ACM_METRIC_COUNT_CODECS = 2,
            ACM_METRIC_COUNT_CONVERTERS = 3,
            ACM_METRIC_COUNT_FILTERS = 4,
            ACM_METRIC_COUNT_DISABLED = 5,
            ACM_METRIC_COUNT_HARDWARE = 6,
            ACM_METRIC_COUNT_LOCAL_DRIVERS = 20,
            ACM_METRIC_COUNT_LOCAL_CODECS = 21,
            ACM_METRIC_COUNT_LOCAL_CONVERTERS = 22,
            ACM_METRIC_COUNT_LOCAL_FILTERS = 23,
            ACM_METRIC_COUNT_LOCAL_DISABLED = 24,
            ACM_METRIC_HARDWARE_WAVE_INPUT = 30,
            ACM_METRIC_HARDWARE_WAVE_OUTPUT = 31,
            ACM_METRIC_MAX_SIZE_FORMAT = 50,
            ACM_METRIC_MAX_SIZE_FILTER = 51,
            ACM_METRIC_DRIVER_SUPPORT = 100,
            ACM_METRIC_DRIVER_PRIORITY = 101
        }

        public enum FormatEnumFlags : uint
        {
            /// <summary>
            /// Makes acmFormatEnum list only formats whose tag matches the one in the format
            /// structure passed in.
            /// </summary>
            ACM_FORMATENUMF_WFORMATTAG = 0x00010000
        }

        public enum FormatSuggestFlags : uint
        {
            /// <summary>
            /// Makes acmFormatSuggest keep the destination's wFormatTag and fill in the remaining
            /// fields.
            /// </summary>
            ACM_FORMATSUGGESTF_WFORMATTAG = 0x00010000
        }

        public enum FormatTagDetailsEnum : uint
        {
            /// <summary>
            /// FORMATTAG looks up the tag given in dwFormatTag; LARGESTSIZE asks for the tag with
            /// the largest format size.
            /// </summary>
            ACM_FORMATTAGDETAILSF_FORMATTAG = 0x00000001,
            ACM_FORMATTAGDETAILSF_LARGESTSIZE = 0x00000002
        }

        public enum StreamOpenFlags : uint
        {
            /// <summary>
            /// Lets the stream use a converter that may not keep up in real time.
            /// </summary>
            ACM_STREAMOPENF_NONREALTIME = 0x00000004
        }

        /// <summary>
        /// Marked [Flags] so START and BLOCKALIGN can be combined, as on the first block of a
        /// stream.
        /// </summary>
        [Flags]
        public enum ACMStreamConvertFlags : uint
        {
            ACM_STREAMCONVERTF_BLOCKALIGN = 0x00000004,
            ACM_STREAMCONVERTF_START = 0x00000010
        }

        public enum StreamSizeFlags : uint
        {
            /// <summary>
            /// cbInput is read as a source length, and the result is the destination size needed
            /// for it.
            /// </summary>
            ACM_STREAMSIZEF_SOURCE = 0x00000000
        }

        /// <summary>
        /// WAVEFORMATEX followed by the extra format bytes; GSM 6.10 keeps its samples per block
        /// (320) there, so cbSize is 2.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        public unsafe struct WaveFormatEx
        {
            public short wFormatTag;
            public short nChannels;
            public int nSamplesPerSec;
            public int nAvgBytesPerSec;
            public short nBlockAlign;
            public short wBitsPerSample;
            public short cbSize;
            /// <summary>
            /// With these 2 extra bytes the struct is 20 bytes: 18 for WAVEFORMATEX plus xData. The
            /// fixed buffer is why the struct is unsafe.
            /// </summary>
            public fixed byte xData[2];
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct ACMDriverDetails
        {
            /// <summary>
            /// ACM checks cbStruct, so it must hold Marshal.SizeOf of this struct before the call.
            /// </summary>
            public uint cbStruct;
            public uint fccType;
            public uint fccComp;
            public ushort wMid;
            public ushort wPid;
            public uint vdwACM;
            public uint vdwDriver;
            public uint fdwSupport;
            public uint cFormatTags;
            public uint cFilterTags;
            public IntPtr hicon;
            /// <summary>
            /// Fixed-size ANSI character arrays in the native struct, marshalled as .NET strings;
            /// each SizeConst counts the terminating zero.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szShortName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szLongName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szCopyright;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szLicensing;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string szFeatures;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct ACMFormatTagDetails
        {
            public uint cbStruct;
            public uint dwFormatTagIndex;
            public uint dwFormatTag;
            public uint cbFormatSize;
            public uint fdwSupport;
            public uint cStandardFormats;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)]
            public string szFormatTag;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct ACMFormatDetails
        {
            public uint cbStruct;
            public uint dwFormatIndex;
            public uint dwFormatTag;
            public uint fdwSupport;
            /// <summary>
            /// Must point to unmanaged memory of cbwfx bytes, which ACM fills with each enumerated
            /// format.
            /// </summary>
            public IntPtr pwfx;
            public uint cbwfx;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szFormat;
        }

        /// <summary>
        /// ACMSTREAMHEADER: pointer-sized fields make it 84 bytes in a 32-bit process and larger in
        /// a 64-bit one.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public unsafe struct ACMStreamHeader
        {
            public uint cbStruct;
            public uint fdwStatus;
            public IntPtr dwUser;
            public IntPtr srcData;
            public uint cbSrcLength;
            public uint cbSrcLengthUsed;
            public IntPtr dwSrcUser;
            public IntPtr dstData;
            public uint cbDstLength;
            public uint cbDstLengthUsed;
            public IntPtr dwDstUser;
            /// <summary>
            /// A fixed buffer keeps the reserved driver words inline, so the struct can be passed
            /// by ref with the native layout.
            /// </summary>
            public fixed uint dwReservedDriver[10];
        }

        /// <summary>
        /// Enumeration callbacks return nonzero to go on enumerating.
        /// </summary>
        public delegate int ACMDriverEnumCallback(IntPtr hadid, GCHandle dwInstance, uint fdwSupport);
        /// <summary>
        /// dwInstance is handed back exactly as it was given to the enum call, so the callback can
        /// recover its managed state through GCHandle.Target.
        /// </summary>
        public delegate int ACMFormatTagEnumCallback(IntPtr hadid, ref ACMFormatTagDetails paftd, GCHandle dwInstance, uint fdwSupport);
        public delegate int ACMFormatEnumCallback(IntPtr hadid, ref ACMFormatDetails pafd, GCHandle dwInstance, uint fdwSupport);

        /// <summary>
        /// Calls fnCallback once for each driver selected by fdwEnum.
        /// </summary>
        [DllImport(ACM_DLL)]
        public static extern int acmDriverEnum(ACMDriverEnumCallback fnCallback, GCHandle dwInstance, uint fdwEnum);

        /// <summary>
        /// hadid is a driver id, such as one passed to the driver enum callback.
        /// </summary>
        [DllImport(ACM_DLL)]
        public static extern int acmDriverDetails(IntPtr hadid, ref ACMDriverDetails padd, uint fdwDetails);

        /// <summary>
        /// paftd is a template whose cbStruct must be set; fnCallback receives each tag's details.
        /// </summary>
        [DllImport(ACM_DLL)]
        public static extern int acmFormatTagEnum(IntPtr had, ref ACMFormatTagDetails paftd, ACMFormatTagEnumCallback fnCallback, GCHandle dwInstance, uint fdwEnum);

        /// <summary>
        /// Formats are written into pafd one at a time; with the WFORMATTAG flag only the tag in
        /// pafd.pwfx is listed.
        /// </summary>
        [DllImport(ACM_DLL)]
        public static extern int acmFormatEnum(IntPtr had, ref ACMFormatDetails pafd, ACMFormatEnumCallback fnCallback, GCHandle dwInstance, FormatEnumFlags fdwEnum);

        [DllImport(ACM_DLL)]
        public static extern int acmFormatTagDetails(IntPtr had, ref ACMFormatTagDetails paftd, FormatTagDetailsEnum fdwDetails);

        /// <summary>
        /// hao can be IntPtr.Zero for counts across all of ACM.
        /// </summary>
        [DllImport(ACM_DLL)]
        public static extern int acmMetrics(IntPtr hao, ACMMetricEnum uMetric, ref int pMetric);

        /// <summary>
        /// cbwfxDst is the size in bytes of the destination structure passed by ref.
        /// </summary>
        [DllImport(ACM_DLL)]
        public static extern int acmFormatSuggest(IntPtr had, ref WaveFormatEx pwfxSrc, ref WaveFormatEx pwfxDst, int cbwfxDst, FormatSuggestFlags fdwSuggest);

        /// <summary>
        /// On success phas receives the stream handle that every later stream call takes.
        /// </summary>
        [DllImport(ACM_DLL)]
        public static extern int acmStreamOpen(ref IntPtr phas, IntPtr had, ref WaveFormatEx pwfxSrc, ref WaveFormatEx pwfxDst, IntPtr pwfltr, IntPtr dwCallback, GCHandle dwInstance, StreamOpenFlags fdwOpen);

        /// <summary>
        /// Gives the destination buffer size needed for cbInput source bytes, so buffers can be
        /// allocated before the header is prepared.
        /// </summary>
        [DllImport(ACM_DLL)]
        public static extern int acmStreamSize(IntPtr has, uint cbInput, ref uint pdwOutputBytes, StreamSizeFlags fdwSize);

        [DllImport(ACM_DLL)]
        public static extern int acmStreamClose(IntPtr has, uint fdwClose);

        /// <summary>
        /// ACM keeps the addresses of the header's buffers, so they must stay fixed in memory from
        /// prepare until unprepare.
        /// </summary>
        [DllImport(ACM_DLL)]
        public static extern int acmStreamPrepareHeader(IntPtr has, ref ACMStreamHeader pash, uint fdwPrepare);

        [DllImport(ACM_DLL)]
        public static extern int acmStreamUnprepareHeader(IntPtr has, ref ACMStreamHeader pash, uint fdwUnprepare);

        /// <summary>
        /// On return, cbSrcLengthUsed and cbDstLengthUsed in pash give how many bytes were consumed
        /// and produced.
        /// </summary>
        [DllImport(ACM_DLL)]
        public static extern int acmStreamConvert(IntPtr has, ref ACMStreamHeader pash, ACMStreamConvertFlags fdwConvert);
    }
}
