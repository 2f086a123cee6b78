/*
 * Decodes a tone-control broadcast: a control byte at offset 14, a big-endian 16-bit tone id at 15
 * and 16, and a volume byte at 17; GetBytes returns null.
 */
using System;
using mototrbo_lib;
using System.Net;
using ValneTia.Common.ExtensionMethods;

namespace mototrbo_lib.XCMP
{
    public class XCMP_ToneCtrlBrdcst : XNLPacket_XCMP
    {
        public XCMP_TONECTRL_TONE_CONTROL Tone;
        public XCMP_TONECTRL_TONE_ID Id;
        public XCMP_TONECTRL_TONE_VOLUME Volume;

        public XCMP_ToneCtrlBrdcst(byte[] s) : base(s) {           
            Tone = (XCMP_TONECTRL_TONE_CONTROL)ByteHelper.ReadByte(s, 14);
            Id = (XCMP_TONECTRL_TONE_ID)(UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s,15));
            Volume = (XCMP_TONECTRL_TONE_VOLUME)ByteHelper.ReadByte(s,17);
        }

        public override byte[] GetBytes() { return null; }
    }
}
