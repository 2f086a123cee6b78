/*
 * Builds the XNL control packet that asks for a device authentication key. It has no payload, so
 * only the protocol ID and opcode are set. The byte-array constructor leaves all parsing to the
 * base class.
 */
using System.Text;

namespace mototrbo_lib
{
    class XNLPacket_DeviceAuthKeyRequest : XNLPacket
    {
        public XNLPacket_DeviceAuthKeyRequest()
        {
            XNL_Protocol_id = XNL_PROTOCOL_ID.XNL_PROTO_XNL_CTRL;
            XNL_Opcode = XNL_OPCODE.XNL_DEVICE_AUTH_KEY_REQUEST;
            XNL_PayloadLength = 0;
        }

        public XNLPacket_DeviceAuthKeyRequest(byte[] s)
            : base(s)
        {
        }

        public override byte[] GetBytes()
        {
            return base.GetBytes();
        }


        public override string ToString()
        {
            string s = "XNL_DeviceAuthKeyRequest :: ";
            return base.ToString() + "\n" + s;
        }
    }
}
