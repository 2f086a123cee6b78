using System;
using System.Net;

namespace mototrbo_lib.XCMP
{
    /// <summary>
    /// Menu navigation request: function at 14, display mode at 15, big-endian item id at 16,
    /// count at 18.
    /// </summary>
    public class XCMP_NavReq : XNLPacket_XCMP
    {
        public NAV_FUNCTION NavFunction;
        public NAV_DISPLAY_MODE NavDisplayMode;
        public NAV_MENU_LIST_OPTIONS ItemId;
        public byte Count;

        public XCMP_NavReq()
        {
            XCMP_MessageType = XCMP_MESSAGE_TYPE.XCMP_REQUEST_MESSAGE;
            XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_NAV;
        }

        public override byte[] GetBytes()
        {
            XNL_PayloadLength = 7;
            byte[] bytes = base.GetBytes();
            ByteHelper.WriteByte(bytes, offset, (byte)NavFunction);
            ByteHelper.WriteByte(bytes, offset + 1, (byte)NavDisplayMode);
            ByteHelper.WriteInt16(bytes, offset + 2, IPAddress.HostToNetworkOrder((Int16)ItemId));
            ByteHelper.WriteByte(bytes, offset + 4, Count);
            return bytes;
        }
    }

    /// <summary>
    /// Reply to a navigation request: result at 14, the request's function, display mode and item
    /// id after it, then the big-endian number of items at 19.
    /// </summary>
    public class XCMP_NavRep : XNLPacket_XCMP
    {
        public XCMP_RESULT Result = XCMP_RESULT.FAILURE;
        public NAV_FUNCTION NavFunction;
        public NAV_DISPLAY_MODE NavDisplayMode;
        public NAV_MENU_LIST_OPTIONS ItemId;
        public int NumItems = 0;

        public XCMP_NavRep()
        {
        }

        public XCMP_NavRep(byte[] s) : base(s)
        {
            Result = (XCMP_RESULT)ByteHelper.ReadByte(s, offset);
            NavFunction = (NAV_FUNCTION)ByteHelper.ReadByte(s, offset + 1);
            NavDisplayMode = (NAV_DISPLAY_MODE)ByteHelper.ReadByte(s, offset + 2);
            ItemId = (NAV_MENU_LIST_OPTIONS)(UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s, offset + 3));
            NumItems = (UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s, offset + 5));
        }
    }
}
