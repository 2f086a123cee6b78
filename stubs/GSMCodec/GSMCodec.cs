// Stand-in for the managed GSM 06.10 codec library (GSMCodec) that OpenGSMAudioManager calls: Debian's libgsm does the coding.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GSMCodec
{
    internal static class LibGsm
    {
        public const int FrameSamples = 160;
        public const int FrameBytes = 33;

        [DllImport("gsm")]
        public static extern IntPtr gsm_create();

        [DllImport("gsm")]
        public static extern void gsm_destroy(IntPtr handle);

        [DllImport("gsm")]
        public static extern void gsm_encode(IntPtr handle, short[] source, byte[] frame);

        [DllImport("gsm")]
        public static extern int gsm_decode(IntPtr handle, byte[] frame, short[] target);
    }

    /// <summary>
    /// Codes 160 samples (8000 Hz, 16-bit) into one 33-byte frame. Samples short of a whole frame
    /// are kept and coded at the front of the next call.
    /// </summary>
    public class GSMEncoder
    {
        private readonly IntPtr handle = LibGsm.gsm_create();
        private readonly List<short> pending = new List<short>();

        ~GSMEncoder()
        {
            LibGsm.gsm_destroy(handle);
        }

        public byte[] encode(short[] samples)
        {
            pending.AddRange(samples);
            int frames = pending.Count / LibGsm.FrameSamples;
            byte[] result = new byte[frames * LibGsm.FrameBytes];
            short[] source = new short[LibGsm.FrameSamples];
            byte[] frame = new byte[LibGsm.FrameBytes];
            for (int i = 0; i < frames; i++)
            {
                pending.CopyTo(i * LibGsm.FrameSamples, source, 0, LibGsm.FrameSamples);
                LibGsm.gsm_encode(handle, source, frame);
                Buffer.BlockCopy(frame, 0, result, i * LibGsm.FrameBytes, LibGsm.FrameBytes);
            }
            pending.RemoveRange(0, frames * LibGsm.FrameSamples);
            return result;
        }
    }

    /// <summary>
    /// Turns 33-byte frames back into 160 samples each. Bytes short of a whole frame are kept for
    /// the next call; a frame libgsm rejects gives 160 silent samples.
    /// </summary>
    public class GSMDecoder
    {
        private readonly IntPtr handle = LibGsm.gsm_create();
        private readonly List<byte> pending = new List<byte>();

        ~GSMDecoder()
        {
            LibGsm.gsm_destroy(handle);
        }

        public short[] decode(byte[] data)
        {
            pending.AddRange(data);
            int frames = pending.Count / LibGsm.FrameBytes;
            short[] result = new short[frames * LibGsm.FrameSamples];
            byte[] frame = new byte[LibGsm.FrameBytes];
            short[] target = new short[LibGsm.FrameSamples];
            for (int i = 0; i < frames; i++)
            {
                pending.CopyTo(i * LibGsm.FrameBytes, frame, 0, LibGsm.FrameBytes);
                if (LibGsm.gsm_decode(handle, frame, target) == 0)
                {
                    Array.Copy(target, 0, result, i * LibGsm.FrameSamples, LibGsm.FrameSamples);
                }
            }
            pending.RemoveRange(0, frames * LibGsm.FrameBytes);
            return result;
        }
    }
}
