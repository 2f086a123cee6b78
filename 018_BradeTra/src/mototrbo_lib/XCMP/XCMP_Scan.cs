/*
 * Builds the scan request and reads its reply; the request's payload is the XCMP opcode word plus
 * one function byte, and the reply adds a result byte before the function.
 */
using System;
using System.Net;

namespace mototrbo_lib.XCMP
{
    /// <summary>
    /// Scan request: function at 14.
    /// </summary>
    public class XCMP_ScanReq : XNLPacket_XCMP
    {
        public XCMP_SCAN_FUNC func;

        public XCMP_ScanReq()
        {
            XCMP_MessageType = XCMP_MESSAGE_TYPE.XCMP_REQUEST_MESSAGE;
            XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_SCAN;
        }

        public override byte[] GetBytes()
        {
            // 3 is the 2-byte XCMP opcode word plus the single function byte.
            XNL_PayloadLength = 3;
            byte[] bytes = base.GetBytes();
            bytes[offset] = (byte)func;
            return bytes;
        }
    }

    /// <summary>
    /// Reply read from received bytes: the result byte at 14, then the function at 15.
    /// </summary>
    public class XCMP_ScanRep : XNLPacket_XCMP
    {
        public XCMP_RESULT result = XCMP_RESULT.FAILURE;
        public XCMP_SCAN_FUNC func;

        public XCMP_ScanRep()
        {
        }

        public XCMP_ScanRep(byte[] s) : base(s)
        {
            result = (XCMP_RESULT)s[offset];
            func = (XCMP_SCAN_FUNC)s[offset + 1];
        }

        public override byte[] GetBytes() { return null; }
    }
}
