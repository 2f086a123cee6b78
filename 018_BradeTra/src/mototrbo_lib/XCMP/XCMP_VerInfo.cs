/*
 * Defines the XCMP version-info request and reply carried in XNL packets. The request sets the
 * request message type and version-info opcode, then writes VerType into byte 14 of the base
 * packet. The reply reads a result code from byte 14 and, on success, an ASCII value from offset
 * 15 up to the first NUL. The reply is parse-only: its GetBytes returns null.
 */
using System;
using System.Text;
using ValneTia.Common.ExtensionMethods;

namespace mototrbo_lib.XCMP
{
    /*
    * XCMP_VerInfoReq
    * -----------------------
    * Byte16                                 Byte17
    *  0x02                                   VerType
    */

    public class XCMP_VerInfoReq : XNLPacket_XCMP
    {
        public XCMP_VERINFO_TYPE  VerType;

        public XCMP_VerInfoReq()
        {
            XCMP_MessageType = XCMP_MESSAGE_TYPE.XCMP_REQUEST_MESSAGE;
            XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_VERINFO;
        }

        public override byte[] GetBytes()
        {
            XNL_PayloadLength = 3;
            // The base class builds the packet; VerType is then patched in at byte 14.
            byte[] bytes = base.GetBytes();
            bytes[14] = (byte)VerType;
            return bytes;
        }
    }
    
    
    public class XCMP_VerInfoRep : XNLPacket_XCMP
    {
        public XCMP_VERINFO_RESULT Result;

        public String Value;
        

        public XCMP_VerInfoRep(byte[] s)
            : base(s)
        {
            Result = (XCMP_VERINFO_RESULT)s[14];
            // Value stays null unless the result is success.
            if (Result == XCMP_VERINFO_RESULT.VERINFO_SUCCESS)
            {
                int offset = 15;
                Value = System.Text.Encoding.ASCII.GetString((s.Crop(offset)));
                // A success reply must contain a NUL after offset 15; without one IndexOf returns
                // -1 and Substring throws.
                Value = Value.Substring(0, Value.IndexOf('\0'));
            }
        }

        public override byte[] GetBytes()
        {
            return null;
        }
    }
}
