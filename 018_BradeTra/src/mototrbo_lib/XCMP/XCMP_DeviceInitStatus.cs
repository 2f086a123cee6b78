using System;
using System.Net;

namespace mototrbo_lib
{
    /// <summary>
    /// What a device says of itself in its init status: its type and a 16-bit status word.
    /// </summary>
    public class DeviceDescriptor
    {
        public byte DeviceType = 0;
        public UInt16 DeviceStatus = 0;

        public DeviceDescriptor()
        {
        }
    }
}

namespace mototrbo_lib.XCMP
{
    /// <summary>
    /// Device init status broadcast: init type at 14, device type at 15, big-endian status word at
    /// 16. The radio sends one with XCMP_INIT_STATUS and later one with XCMP_INIT_COMPLETE; the
    /// default constructor builds our own XCMP_INIT_STATUS answer.
    /// </summary>
    public class XCMP_DeviceInitStatus : XNLPacket_XCMP
    {
        public XCMP_DEVICE_INIT_TYPE DeviceInitType = XCMP_DEVICE_INIT_TYPE.XCMP_INIT_STATUS;
        public DeviceDescriptor DeviceDescriptor = new DeviceDescriptor();

        public XCMP_DeviceInitStatus()
        {
            XCMP_MessageType = XCMP_MESSAGE_TYPE.XCMP_BROADCAST_MESSAGE;
            XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_DEVINITSTS;
        }

        public XCMP_DeviceInitStatus(byte[] s) : base(s)
        {
            DeviceInitType = (XCMP_DEVICE_INIT_TYPE)ByteHelper.ReadByte(s, offset);
            DeviceDescriptor.DeviceType = ByteHelper.ReadByte(s, offset + 1);
            DeviceDescriptor.DeviceStatus = (UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s, offset + 2));
        }

        public override byte[] GetBytes()
        {
            XNL_PayloadLength = 6;
            byte[] bytes = base.GetBytes();
            ByteHelper.WriteByte(bytes, offset, (byte)DeviceInitType);
            ByteHelper.WriteByte(bytes, offset + 1, DeviceDescriptor.DeviceType);
            ByteHelper.WriteInt16(bytes, offset + 2, IPAddress.HostToNetworkOrder((Int16)DeviceDescriptor.DeviceStatus));
            return bytes;
        }
    }
}
