/*
 * Shutdown request and reply. The request sends one operation byte, and the reply reads result and
 * operation bytes at offsets 14 and 15.
 */
using System.Text;
using mototrbo_lib;

namespace mototrbo_lib.XCMP
{
    public class XCMP_ShutdwnReq : XNLPacket_XCMP
    {
        public XCMP_SHUTDOWN_OPERATION operation;

        public XCMP_ShutdwnReq()
        {
            XCMP_MessageType = XCMP_MESSAGE_TYPE.XCMP_REQUEST_MESSAGE;
            XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_SHUTDWN;
            operation = XCMP_SHUTDOWN_OPERATION.RESET;
        }

        public override byte[] GetBytes()
        {
            // 3 = 2-byte XCMP word + one operation byte, giving a 15-byte packet.
            this.XNL_PayloadLength = 3;
            byte[] bytes = base.GetBytes();
            bytes[14] = (byte)operation;
            return bytes;
        }
    }

    public class XCMP_ShutdwnRep : XNLPacket_XCMP
    {
        public XCMP_RESULT result = XCMP_RESULT.FAILURE;
        public XCMP_SHUTDOWN_OPERATION operation;

        public XCMP_ShutdwnRep() { }

        public XCMP_ShutdwnRep(byte[] s) : base(s)
        {
            // Read by direct indexing, so a buffer shorter than 16 bytes throws
            // IndexOutOfRangeException.
            result = (XCMP_RESULT)s[14];
            operation = (XCMP_SHUTDOWN_OPERATION)s[15];
        }

        public override byte[] GetBytes(){ return null; }
    }

}
