/*
 * Holds the remote address used by call-control messages and builds a call-control request.
 * RemoteAddressStruct reads and writes an address type, a size byte and a big-endian ID of that
 * size. XCMP_CallControlReq lays out function, call type, that address, a group-ID byte count and
 * the group IDs, each written at the remote address's size.
 */
using System;
using System.Text;
using System.Net;

namespace mototrbo_lib.XCMP
{
    public class RemoteAddressStruct
    {
        public XCMP_CALLCTRL_REMOTE_ADDR_TYPE AddrType;
        public byte AddrSize;
        public UInt32 Addr;

        public RemoteAddressStruct()
        { }
        public RemoteAddressStruct(XCMP_CALLCTRL_REMOTE_ADDR_TYPE AddrType, byte addrSize, uint addr)
        {
            this.AddrType = AddrType;
            this.AddrSize = addrSize;
            this.Addr = addr;
        }
        public int GetStructSize()
        {
            // The size covers the type and size bytes, the address and two more bytes, so the
            // default AddrSize 3 gives 7. WriteBytes and Parse touch only the first 2 + AddrSize
            // of them.
            return 2 + AddrSize + 2;
        }
        public void WriteBytes(byte[] data, int idx)
        {
            ByteHelper.WriteByte(data, idx, (byte)AddrType);
            ByteHelper.WriteByte(data, idx + 1, AddrSize);
            WriteAddrId(data, idx + 2, Addr);

        }
        public void WriteAddrId(byte[] data, int idx, UInt32 addrId)
        {
            if (AddrSize == 1)
            {
                ByteHelper.WriteByte(data, idx, (byte)addrId);
            }
            else if (AddrSize == 2)
            {
                // HostToNetworkOrder puts the two-byte ID in network order before it is written.
                ByteHelper.WriteInt16(data, idx, IPAddress.HostToNetworkOrder((Int16) addrId));
            }
            else if (AddrSize == 3)
            {
                // On a little-endian host tmp[0] is the low byte, so writing tmp[2], tmp[1],
                // tmp[0] stores 0x123456 as 12 34 56. Sizes other than 1, 2 and 3 write nothing.
                byte[] tmp = BitConverter.GetBytes(addrId);
                ByteHelper.WriteByte(data, idx, tmp[2]);
                ByteHelper.WriteByte(data, idx + 1, tmp[1]);
                ByteHelper.WriteByte(data, idx + 2, tmp[0]);
            }
        }

        public void Parse(byte[] s, int idx)
        {
            AddrType = (XCMP_CALLCTRL_REMOTE_ADDR_TYPE)ByteHelper.ReadByte(s, idx);
            AddrSize = ByteHelper.ReadByte(s, idx + 1);
            Addr = ParseAddressId(s, idx + 2, AddrSize);
        }

        public UInt32 ParseAddressId(byte[] s, int idx, int addrSize)
        {
            UInt32 id = 0;
            if (addrSize == 1)
            {
                id = ByteHelper.ReadByte(s, idx);
            }
            else if (addrSize == 2)
            {                
                byte byte0 = ByteHelper.ReadByte(s, idx);
                byte byte1 = ByteHelper.ReadByte(s, idx + 1);
                id = byte1 + ((UInt32)byte0) * 256;
            }
            else if (addrSize == 3)
            {
                byte byte0 = ByteHelper.ReadByte(s, idx);
                byte byte1 = ByteHelper.ReadByte(s, idx + 1);
                byte byte2 = ByteHelper.ReadByte(s, idx + 2);
                // This is big-endian: bytes 01 02 03 give 3 + 2 * 256 + 1 * 65536 = 66051. Sizes
                // outside 1 to 4 return 0.
                id = byte2 + ((UInt32)byte1) * 256 + ((UInt32)byte0) * 256 * 256;
            }
            else if (addrSize == 4)
            {
                id = (UInt32)IPAddress.NetworkToHostOrder(BitConverter.ToInt32(s, idx));
            }
           

            return id;
        }
    }

    public class XCMP_CallControlReq : XNLPacket_XCMP
    {
        ////offset 14
        public XCMP_CALLCTRL_FUNC Func;
        ////offset 15
        public XCMP_CALLCTRL_CALLTYPE CallType;
        
        public RemoteAddressStruct remoteAddr = new RemoteAddressStruct();

        private byte GroupIdSize = 0;

        public UInt32[] GroupIds = new UInt32[0];

        public XCMP_CallControlReq()
        {
            this.XCMP_MessageType = XCMP_MESSAGE_TYPE.XCMP_REQUEST_MESSAGE;
            this.XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_CALLCTRL;

            // New requests default to a 3-byte MOTOTRBO_ID address.
            remoteAddr.AddrSize = 3;
            remoteAddr.AddrType = XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MOTOTRBO_ID;
        }

        public override byte[] GetBytes()
        {
            // This is the byte count of all group IDs, not their number. The byte cast wraps past
            // 255, so with 3-byte IDs at most 85 fit.
            GroupIdSize = (byte)(GroupIds.Length * remoteAddr.AddrSize);
            // With AddrSize 3 and no group IDs this is 2 + 1 + 1 + 7 + 1 + 0 = 12, and two group
            // IDs add 6. It is set before base.GetBytes, and the fields below are written into the
            // array that call returns.
            XNL_PayloadLength = (UInt16)(2 + 1 + 1 + remoteAddr.GetStructSize() + 1 + GroupIdSize);

            byte[] data = base.GetBytes();

            ByteHelper.WriteByte(data, offset, (byte)Func);
            ByteHelper.WriteByte(data, offset + 1, (byte)CallType);
            remoteAddr.WriteBytes(data, offset + 2);

            ByteHelper.WriteByte(data, offset + 2 + remoteAddr.GetStructSize(), GroupIdSize);

            int pos = offset + 2 + remoteAddr.GetStructSize() + 1;

            for (int i = 0; i < GroupIds.Length; i++)
            {
                remoteAddr.WriteAddrId(data, pos + i * remoteAddr.AddrSize, GroupIds[i]);
            }
            return data;
        }
    }
}
