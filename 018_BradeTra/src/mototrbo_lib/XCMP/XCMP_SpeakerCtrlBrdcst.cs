/*
 * Decodes a received XCMP speaker-control broadcast: bytes 14–15 hold the speaker number and 16–17
 * the function, both big-endian, so bytes 00 02 give 2. GetBytes returns null.
 */
using System;
using System.Net;
using System.Net.Sockets;


namespace mototrbo_lib.XCMP
{
    public class XCMP_SpeakerCtrlBrdcst : XNLPacket_XCMP
    {
        public UInt16 Speaker_number;
        public XCMP_SPKRCTRL_FUNCTION Function;

        public XCMP_SpeakerCtrlBrdcst(byte[] s)
            : base(s)
        {   
            // 2-bytes speaker number
            Speaker_number = (UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s,14));

            // 2-bytes function
            Function = (XCMP_SPKRCTRL_FUNCTION)(UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s,16));
        }

        public override byte[] GetBytes()
        {
            return null;
        }
    }
}
