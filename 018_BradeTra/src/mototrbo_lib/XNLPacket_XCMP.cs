/*
 * Adds the XCMP word at bytes 12 and 13 to the XNL packet: its top 4 bits are the message type and
 * its low 12 bits the opcode, e.g. 0x8400 splits into type 8 and opcode 0x400. Message subclasses
 * write their own fields from offset 14 after calling this GetBytes.
 */
using System;
using System.Text;
using System.Net;
using BradeTra;
using XCMP;
using BradeTra.Payload;
using FileLogLib;

namespace mototrbo_lib
{
    public class XNLPacket_XCMP : XNLPacket
    {
        public XCMP_MESSAGE_TYPE XCMP_MessageType;
        public XCMP_OPCODES      XCMP_OpcodeId;

        /// <summary>
        /// First byte after the 2-byte XCMP opcode word.
        /// </summary>
        protected const int offset = 14;

        public XNLPacket_XCMP()
        {
            this.XNL_Protocol_id = XNL_PROTOCOL_ID.XNL_PROTO_XCMP;
            this.XNL_Opcode = XNL_OPCODE.XNL_DATA_MSG;
            // 2 = just the XCMP word; subclasses raise this before calling GetBytes.
            this.XNL_PayloadLength = 2;
        }

        public XNLPacket_XCMP(byte[] s) : base(s)
        {
            UInt16 payloadContent = (UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s, 12));
            // On a little-endian host, rawBytes[1] is the high byte, and its upper nibble is the
            // type.
            Byte[] rawBytes = BitConverter.GetBytes(payloadContent);
            int highByte = (int)rawBytes[1];
            XCMP_MessageType = (XCMP_MESSAGE_TYPE)((byte)(highByte >> 4));
            XCMP_OpcodeId = (XCMP_OPCODES)(Int16)(payloadContent & 0x0FFF);
        }

        public override byte[] GetBytes()
        {
            byte[] bytes = base.GetBytes();
            UInt16 payloadContent = (UInt16)(((byte)XCMP_MessageType) << 12);
            // The opcode is added rather than OR-ed, so an opcode above 0x0FFF would carry into
            // the type bits.
            payloadContent = (UInt16)(payloadContent + (Int16)(XCMP_OpcodeId));
            UInt16 payloadContentInvert = (UInt16)IPAddress.HostToNetworkOrder((Int16)payloadContent);
            ByteHelper.WriteInt16(bytes, 12, (Int16)payloadContentInvert);            
            return bytes;
        }

        public override string ToString()
        {
            string s = "XCMP_Header ::" +
                "  XCMP_MsgType=" + XCMP_MessageType +
                " XCMP_Opcode=" + XCMP_OpcodeId;
            s = base.ToString() + "\n" + s;
            return s;
        }
    }
}
