/*
 * Base XNL packet with a 12-byte big-endian header: opcode at 0, protocol id at 2, flags at 3,
 * destination at 4, source at 6, transaction id at 8, payload length at 10 and payload from 12.
 * CreatePacket picks a subclass from the opcode of received bytes, and each subclass constructor
 * parses this header before its own fields. Outgoing packets are built by setting
 * XNL_PayloadLength, calling this GetBytes and then overwriting bytes from offset 12.
 */
using System;
using System.Collections.Generic;
using System.Net;
using XCMP;
using ValneTia.Common.ExtensionMethods;

namespace mototrbo_lib
{
    public class XNLPacket
    {
        public  XNL_OPCODE      XNL_Opcode;
        public  XNL_PROTOCOL_ID XNL_Protocol_id;
        public  byte            XNL_Flags;
        public  UInt16          XNL_DstAddr;
        public  UInt16          XNL_SrcAddr;
        public  UInt16          XNL_TransId;
        public UInt16           XNL_PayloadLength;
        public DateTime         PacketCreated;

        public static XNLPacket CreatePacket(byte[] s)
        {
            // Unknown opcodes return null, so callers must check the result. A data-message ACK
            // has no subclass and stays a plain XNLPacket.
            switch ((XNL_OPCODE)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s, 0)))
            {
                case XNL_OPCODE.XNL_DATA_MSG: return new XNLPacket_XCMP(s);
                case XNL_OPCODE.XNL_DATA_MSG_ACK: return new XNLPacket(s);
                case XNL_OPCODE.XNL_MASTER_STATUS_BRDCST: return new XNLPacket_MasterStatusBrdcst(s);
                case XNL_OPCODE.XNL_DEVICE_AUTH_KEY_REPLY: return new XNLPacket_DeviceAuthKeyReply(s);
                case XNL_OPCODE.XNL_DEVICE_CONN_REPLY: return new XNLPacket_DeviceConnReply(s);
                case XNL_OPCODE.XNL_DEVICE_SYSMAP_BRDCST: return new XNLPacket_DeviceSysmapBrdcst(s);
                default: return null;
            }
        }

        public byte[] XNL_Payload  = new byte[0];
        public byte[] bytes = new byte[0];


        public XNLPacket() { this.PacketCreated = DateTime.Now; }

        public XNLPacket(byte[] data)
        {
            // Null or empty input leaves every field at its default, including PacketCreated,
            // which is then DateTime.MinValue.
            if (data != null && data.Length > 0)
            {
                this.PacketCreated = DateTime.Now;
                bytes = data;
                this.XNL_Opcode = (XNL_OPCODE)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(data, 0));
                this.XNL_Protocol_id = (XNL_PROTOCOL_ID)ByteHelper.ReadByte(data, 2);
                this.XNL_Flags = ByteHelper.ReadByte(data, 3);
                this.XNL_DstAddr = (UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(data, 4));
                this.XNL_SrcAddr = (UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(data, 6));
                this.XNL_TransId = (UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(data, 8));
                this.XNL_PayloadLength = (UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(data, 10));
                this.XNL_Payload = data.Crop(12);
            }
        }

        public virtual byte[] GetBytes()
        {
            // The buffer is sized from XNL_PayloadLength, not from XNL_Payload. If XNL_Payload is
            // longer than that length, CopyTo throws ArgumentException; if it is shorter, the tail
            // stays zero.
            byte[] packetBytes = new byte[12 + XNL_PayloadLength];
            ByteHelper.WriteInt16(packetBytes, 0, IPAddress.HostToNetworkOrder((Int16)this.XNL_Opcode));
            ByteHelper.WriteByte(packetBytes, 2, (byte)this.XNL_Protocol_id);
            ByteHelper.WriteByte(packetBytes, 3, this.XNL_Flags);

            ByteHelper.WriteInt16(packetBytes, 4, IPAddress.HostToNetworkOrder((Int16)this.XNL_DstAddr));
            ByteHelper.WriteInt16(packetBytes, 6, IPAddress.HostToNetworkOrder((Int16)this.XNL_SrcAddr));
            ByteHelper.WriteInt16(packetBytes, 8, IPAddress.HostToNetworkOrder((Int16)this.XNL_TransId));
            ByteHelper.WriteInt16(packetBytes, 10, IPAddress.HostToNetworkOrder((Int16)this.XNL_PayloadLength));
            // Packets created in code have an empty XNL_Payload, so this copies nothing and
            // subclasses write their bytes from 12 themselves.
            byte[] payloadBytes = this.XNL_Payload;
            payloadBytes.CopyTo(packetBytes, 12);

            return packetBytes;
        }

        /// <summary>
        /// Acknowledges this packet: it goes to this packet's source with the same flags and
        /// transaction id, source address 0 and no payload, so GetBytes yields a 12-byte packet.
        /// </summary>
        public XNLPacket CreateAck()
        {            
            XNLPacket ack = new XNLPacket();
            ack.XNL_Opcode = XNL_OPCODE.XNL_DATA_MSG_ACK;
            ack.XNL_Protocol_id = XNL_PROTOCOL_ID.XNL_PROTO_XCMP;
            ack.XNL_Flags = this.XNL_Flags;
            ack.XNL_DstAddr = this.XNL_SrcAddr;
            ack.XNL_SrcAddr = 0;
            ack.XNL_TransId = this.XNL_TransId;
            ack.XNL_PayloadLength = 0;
            return ack;
        }

        public override string ToString()
        {
            string s = "";
            // ACKs get their own label; every other opcode shares one, followed by the header
            // fields.
            if (XNL_Opcode == XNL_OPCODE.XNL_DATA_MSG_ACK)
            {
                s += "XNL_ACK ::";
            }
            else
            {
                s += "XNL_MESSAGE ::";
            }
            s += " Op=" + XNL_Opcode + " Flags=" + XNL_Flags + " Pid=" + XNL_Protocol_id + " Dst=" + XNL_DstAddr + " Src=" + XNL_SrcAddr + " Tid=" + XNL_TransId + " Len=" + XNL_PayloadLength;
            return s;
        }
    }
}
