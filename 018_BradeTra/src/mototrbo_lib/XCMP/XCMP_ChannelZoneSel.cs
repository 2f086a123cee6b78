/*
 * Builds the channel/zone select request and reads its reply, both as XCMP packets carried over
 * XNL. The request is filled in by its caller and turned into bytes by GetBytes; the reply is only
 * built from received bytes. Both write or read their fields after the base class's header,
 * starting at offset.
 */
using System;
using System.Net;

namespace mototrbo_lib.XCMP
{
    /// <summary>
    /// Channel/zone select request: function at 14, big-endian zone step at 15 and channel step
    /// at 17.
    /// </summary>
    public class XCMP_ChannelZoneSelReq : XNLPacket_XCMP
    {
        public CHZNSEL_FUNCTION Function;
        public ushort ZoneStep;
        public ushort ChanStep;

        public XCMP_ChannelZoneSelReq()
        {
            XCMP_MessageType = XCMP_MESSAGE_TYPE.XCMP_REQUEST_MESSAGE;
            XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_CHZNSEL;
        }

        public override byte[] GetBytes()
        {
            // 7 is the 2-byte XCMP opcode word plus the function (1 byte), the zone step (2) and
            // the channel step (2). It must be set before base.GetBytes, which sizes the buffer
            // from it.
            XNL_PayloadLength = 7;
            byte[] bytes = base.GetBytes();
            ByteHelper.WriteByte(bytes, offset, (byte)Function);
            // The Int16 cast keeps the bit pattern, so a step of 1 goes out as bytes 00 01, and a
            // step above 32767 still gives its own two bytes.
            ByteHelper.WriteInt16(bytes, offset + 1, IPAddress.HostToNetworkOrder((Int16)ZoneStep));
            ByteHelper.WriteInt16(bytes, offset + 3, IPAddress.HostToNetworkOrder((Int16)ChanStep));
            return bytes;
        }
    }

    /// <summary>
    /// Reply: result at 14, function at 15, then the big-endian zone and channel now selected.
    /// </summary>
    public class XCMP_ChannelZoneSelRep : XNLPacket_XCMP
    {
        public XCMP_RESULT Result = XCMP_RESULT.FAILURE;
        public CHZNSEL_FUNCTION Function;
        public ushort Zone;
        public ushort Channel;

        public XCMP_ChannelZoneSelRep()
        {
        }

        public XCMP_ChannelZoneSelRep(byte[] s) : base(s)
        {
            Result = (XCMP_RESULT)s[offset];
            Function = (CHZNSEL_FUNCTION)s[offset + 1];
            // BitConverter reads in machine order and NetworkToHostOrder swaps it back, so bytes
            // 00 05 give zone 5; the ushort cast restores values above 32767.
            Zone = (ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s, offset + 2));
            Channel = (ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s, offset + 4));
        }

        public override byte[] GetBytes() { return null; }
    }
}
