/*
 * Messages carrying a feature, an operation or status, and a remote address structure whose size
 * sets the request length. The request writes feature and operation at 14 and 15, with the address
 * from 16. The reply reads result, status, feature and operation at 14 to 17, with the address
 * from 18, and the broadcast reads feature and status, with the address from 16.
 */
using System.Text;
using BradeTra.Payload;
using ValneTia.Common.ExtensionMethods;

namespace mototrbo_lib.XCMP
{
    public class XCMP_RRCtrlReq : XNLPacket_XCMP
    {
        public XCMP_RRCTRL_FEATURE   feature;        
        public XCMP_RRCTRL_OPERTATION operation;
        public RemoteAddressStruct remoteAddr = new RemoteAddressStruct();

        public XCMP_RRCtrlReq() {
            this.XCMP_MessageType = XCMP_MESSAGE_TYPE.XCMP_REQUEST_MESSAGE;
            this.XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_RRCTRL;
        }

        public override byte[] GetBytes()
        {
            // 4 = 2-byte XCMP word + feature + operation; adding the address size makes the buffer
            // end exactly where an address of GetStructSize bytes written from 16 ends.
            this.XNL_PayloadLength = (ushort)(4 + remoteAddr.GetStructSize());
            byte[] bytes = base.GetBytes();
            bytes[14] = (byte)feature;
            bytes[15] = (byte)operation;
            remoteAddr.WriteBytes(bytes, 16);
            return bytes;
        }
    }

    public class XCMP_RRCtrlRep : XNLPacket_XCMP
    {
        public XCMP_RESULT result = XCMP_RESULT.FAILURE;
        public XCMP_RRCTRL_STATUS status;        
        public XCMP_RRCTRL_FEATURE feature;
        public XCMP_RRCTRL_OPERTATION operation;
        /// <summary>
        /// A reply built without bytes keeps result FAILURE and a freshly constructed address
        /// structure.
        /// </summary>
        public RemoteAddressStruct remoteAddr = new RemoteAddressStruct();

        public XCMP_RRCtrlRep() { }

        public XCMP_RRCtrlRep(byte[] s) : base(s)
        {
            result    = (XCMP_RESULT)ByteHelper.ReadByte(s, 14);
            status    = (XCMP_RRCTRL_STATUS)ByteHelper.ReadByte(s, 15);
            feature   = (XCMP_RRCTRL_FEATURE)ByteHelper.ReadByte(s, 16);
            operation = (XCMP_RRCTRL_OPERTATION)ByteHelper.ReadByte(s, 17);
            remoteAddr.Parse(s, 18);
         }

        public override byte[] GetBytes() { return null; }
    }

    public class XCMP_RRCtrlBrdcst : XNLPacket_XCMP
    {       
        public XCMP_RRCTRL_FEATURE feature;
        public XCMP_RRCTRL_STATUS status;
        public RemoteAddressStruct remoteAddr = new RemoteAddressStruct();

        public XCMP_RRCtrlBrdcst(byte[] s) : base(s)
        {
            feature = (XCMP_RRCTRL_FEATURE)ByteHelper.ReadByte(s, 14);
            status = (XCMP_RRCTRL_STATUS)ByteHelper.ReadByte(s, 15);                       
            remoteAddr.Parse(s, 16);
       }

        public override byte[] GetBytes() { return null; }
    }

}
