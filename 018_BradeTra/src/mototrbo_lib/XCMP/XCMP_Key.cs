/*
 * Defines the XCMP key messages on top of XNLPacket_XCMP. The request writes its key function and
 * mode into a serialised base packet. The reply and broadcast read their fields from fixed offsets
 * of a received byte array.
 */
using System;

namespace mototrbo_lib.XCMP
{
    public class XCMP_KeyReq : XNLPacket_XCMP
    {
        public KEY_FUNCTION KeyFunction;
        public KEY_MODE_OF_OPERATION ModeOfOperation;

        public XCMP_KeyReq()
        {
            XCMP_MessageType = XCMP_MESSAGE_TYPE.XCMP_REQUEST_MESSAGE;
            XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_KEY;
        }

        public override byte[] GetBytes()
        {
            // Set before base.GetBytes() is called. The array that call returns must reach index
            // 15, or the writes below throw.
            XNL_PayloadLength = 4;

            byte[] baseBytes = base.GetBytes();
            baseBytes[14] = (byte)KeyFunction;
            baseBytes[15] = (byte)ModeOfOperation;

            return baseBytes;
        }
    }
    public class XCMP_KeyRep : XNLPacket_XCMP
    {
        public KEY_FUNCTION KeyFunction;
        public KEY_MODE_OF_OPERATION ModeOfOperation;
        public KEY_STATE KeyState;
        public XCMP_RESULT Result = XCMP_RESULT.FAILURE;

        public XCMP_KeyRep()
        {

        }

        public XCMP_KeyRep(Byte[] s)
            :base(s)
        {
            // s must hold at least 18 bytes, since offsets 14 to 17 are read; the result byte
            // comes first.
            Result = (XCMP_RESULT)(s[14]);
            KeyFunction = (KEY_FUNCTION)(s[15]);
            ModeOfOperation = (KEY_MODE_OF_OPERATION)(s[16]);
            KeyState = (KEY_STATE)(s[17]);
        }

        /// <summary>
        /// Returns null rather than serialising the fields.
        /// </summary>
        public override byte[] GetBytes()
        {
            return null;
        }
    }

    public class XCMP_KeyBrdcst : XNLPacket_XCMP
    {
        public KEY_MODE_OF_OPERATION ModeOfOperation;
        public KEY_STATE KeyState;

        public XCMP_KeyBrdcst(Byte[] s)
            :base(s)
        {
            // Unlike the reply, a broadcast carries no result byte, so the mode sits at 14 and the
            // state at 15.
            ModeOfOperation = (KEY_MODE_OF_OPERATION)(s[14]);
            KeyState = (KEY_STATE)(s[15]);
        }

        public override byte[] GetBytes()
        {
            return null;
        }
    }
}
