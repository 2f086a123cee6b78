/*
 * Decodes the XNL device connection reply. Byte 12 holds the result code and 13 the transaction-id
 * base. Bytes 14–15 and 16–17 are big-endian addresses, and 18–25 hold the encrypted
 * authentication value. That is fourteen bytes, matching the payload length that the empty
 * constructor sets.
 */
using System;
using System.Net;
using System.Net.Sockets;
using ValneTia.Common.ExtensionMethods;

namespace mototrbo_lib
{
    class XNLPacket_DeviceConnReply : XNLPacket
    {
        public XNL_RESULT_CODE ResultCode;
        public byte TransIdBase;
        public UInt16 XNLAddr;
        public UInt16 LogicalAddr;
        public byte[] EncAuthValue = new byte[8];  // 8 x 8bit encrypted auth value

        public XNLPacket_DeviceConnReply()
        {
            XNL_Protocol_id = XNL_PROTOCOL_ID.XNL_PROTO_XNL_CTRL;
            XNL_Opcode = XNL_OPCODE.XNL_DEVICE_CONN_REPLY;
            XNL_PayloadLength = 14;
        }

        public XNLPacket_DeviceConnReply(byte[] s) : base(s)
        {
            ResultCode = (XNL_RESULT_CODE)s[12];
            TransIdBase = s[13];
            // The Int16 read is byte-swapped and then cast to UInt16, so bytes 0x80 0x01 give
            // 32769 rather than a negative value.
            XNLAddr = (UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s,14));
            LogicalAddr = (UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s,16));
            EncAuthValue = s.Crop(18, 8);  // 8 byte auth value as byte array
        }

        /// <summary>
        /// Returns null; this type is only filled from received bytes.
        /// </summary>
        public override byte[] GetBytes()
        {
            return null;
        }

        public override string ToString()
        {
            string str = "XNL_DeviceConnReply ::  Res=" + ResultCode + " tidbase=" + TransIdBase + " xnladdr=" + XNLAddr + " logAddr=" + LogicalAddr;
            return base.ToString() + "\n" + str;
        }
    }
}
