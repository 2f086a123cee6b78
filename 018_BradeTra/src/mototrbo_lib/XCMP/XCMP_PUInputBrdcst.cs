/*
 * Builds a broadcast with the PUINPUT opcode. Its fields are source, type, a two-byte ID, state
 * and two start bytes, written in that order from the base's offset.
 */
using System;
using System.Text;
using System.Net;

namespace mototrbo_lib.XCMP
{
    public class XCMP_PUInputBrdcst : XNLPacket_XCMP
    {
        public PUI_TYPE PUI_Type;
        
        public PUI_ID PUI_Id;

        public byte PUI_State;

        public byte PUI_Source = 0;
        public byte PUI_Start_Min = 0;
        public byte PUI_Start_Max = 0;

        public XCMP_PUInputBrdcst()
        {
            XCMP_MessageType = XCMP_MESSAGE_TYPE.XCMP_BROADCAST_MESSAGE;
            XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_PUINPUT;
        }

        public override byte[] GetBytes()
        {
            // This is set before base.GetBytes, and the fields then fill offset through offset + 6
            // of the returned array.
            XNL_PayloadLength = 9;

            byte[] retPacket = base.GetBytes();

            ByteHelper.WriteByte(retPacket, offset, PUI_Source);
            ByteHelper.WriteByte(retPacket, offset + 1, (byte)PUI_Type);
            // The ID is truncated to 16 bits and put in network order before writing.
            ByteHelper.WriteInt16(retPacket, offset + 2, IPAddress.HostToNetworkOrder((Int16) PUI_Id));
            ByteHelper.WriteByte(retPacket, offset + 4, PUI_State);
            ByteHelper.WriteByte(retPacket, offset + 5, PUI_Start_Min);
            ByteHelper.WriteByte(retPacket, offset + 6, PUI_Start_Max);

            return retPacket;
        }
    }
}
