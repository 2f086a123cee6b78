/*
 * Builds the XNL device connection request. The empty constructor sets the control protocol, the
 * opcode and default address, device type and authentication index. GetBytes writes these fields
 * and the 8 encrypted bytes at offsets 12–23. That is twelve payload bytes, matching the length
 * set in the constructor.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace mototrbo_lib
{
    class XNLPacket_DeviceConnRequest : XNLPacket
    {
        public UInt16 PreferredAddr;
        public XNL_DEVICE_TYPE DeviceType;
        public XNL_AUTHENTICATION_INDEX AuthIndex;
        public byte[] EncByteArray = new byte[8];  // 8 x 8bit encrypted bytes

        public XNLPacket_DeviceConnRequest() : base()
        {
            XNL_Protocol_id = XNL_PROTOCOL_ID.XNL_PROTO_XNL_CTRL;
            XNL_Opcode = XNL_OPCODE.XNL_DEVICE_CONN_REQUEST;
            XNL_PayloadLength = 12;
            PreferredAddr = 0;
            DeviceType = XNL_DEVICE_TYPE.XNL_IP_PERIPHERAL;
            AuthIndex = XNL_AUTHENTICATION_INDEX.XNL_IP_CAPABLE_PERIPHREAL;
        }

        /// <summary>
        /// Only the base constructor parses s; PreferredAddr, DeviceType, AuthIndex and
        /// EncByteArray keep their field defaults.
        /// </summary>
        public XNLPacket_DeviceConnRequest(byte[] s) : base(s)
        {
        }

        public override byte[] GetBytes()
        {
            byte[] buf = base.GetBytes();
            // The cast to short selects the 16-bit overload; an address above 32767 wraps to a
            // negative short but keeps its bit pattern, so 0x8001 is still swapped as 0x8001.
            ByteHelper.WriteInt16(buf, 12,IPAddress.HostToNetworkOrder((short)PreferredAddr));   // 2 bytes Preferred Requested
            ByteHelper.WriteByte(buf, 14, (byte) DeviceType);   // 1 byte device type
            ByteHelper.WriteByte(buf, 15, (byte) AuthIndex);   // 1 byte auth index
            // EncByteArray should hold the encrypted value before GetBytes is called, and buf
            // needs room for bytes 16–23.
            EncByteArray.CopyTo(buf, 16);
            return buf;
        }

        public override string ToString()
        {
            string str = "XNL_DeviceConnRequest ::  PrefAddr=" + PreferredAddr + " DevType=" + DeviceType + " AuthIdx=" + AuthIndex;
            return base.ToString() + "\n" + str;
        }
    }
}
