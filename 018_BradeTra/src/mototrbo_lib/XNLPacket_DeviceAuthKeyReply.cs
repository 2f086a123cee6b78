using System;
using System.Net;
using ValneTia.Common.ExtensionMethods;

namespace mototrbo_lib
{
    /// <summary>
    /// Reply to an auth key request: a big-endian temporary XNL address at offset 12 and the
    /// 8-byte challenge at 14..21. Only parsed from received bytes.
    /// </summary>
    class XNLPacket_DeviceAuthKeyReply : XNLPacket
    {
        public UInt16 TempAddr;
        public byte[] ByteArray = new byte[8];

        public XNLPacket_DeviceAuthKeyReply(byte[] s) : base(s)
        {
            TempAddr = (UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s, 12));
            ByteArray = s.Crop(14, 8);
        }

        public override byte[] GetBytes()
        {
            return null;
        }

        public override string ToString()
        {
            string str = "XNL_DeviceAuthKeyReply ::  TempAddr=" + TempAddr;
            return base.ToString() + "\n" + str;
        }
    }
}
