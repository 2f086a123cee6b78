/*
 * Parses and builds text protocol messages. The frame starts with a big-endian 16-bit length that
 * excludes itself. Then come a header byte, an address length and that many big-endian address
 * bytes. A chain of extension header bytes follows, and the rest is data. ProtocolMessageHeader
 * packs a 4-bit PDU type and four flag bits into each header byte. Parsing and GetBytes mirror
 * each other, and a parse failure is reported through Size == 0.
 */
using System;
using System.Collections.Generic;
using ValneTia.Utils;
using System.Net;
using System.Linq;

namespace MototrboProtocols
{
    public class TextProtocolMessage
    {
        /// <summary>
        /// Size 0 after parsing means the buffer was rejected; the other fields may be partly
        /// filled.
        /// </summary>
        public UInt16 Size = 0;
        public ProtocolMessageHeader Header = new ProtocolMessageHeader();
        public byte AddressSize = 0;
        public uint Address = 0;
        public List<byte> ExtHeaders = new List<byte>();
        public byte[] Data = new byte[0];

        public TextProtocolMessage()
        {
        }

        public TextProtocolMessage(byte[] buffer)
        {
            try
            {
                Size = (UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(buffer, 0));
                // The length prefix must match the bytes that follow it exactly; otherwise the
                // message is treated as invalid.
                if ((buffer.Length - 2) != Size)
                {
                    Size = 0;
                    return;
                }
                Header = new ProtocolMessageHeader(buffer[2]);
                AddressSize = buffer[3];
                if (AddressSize != 0)
                {
                    int len = 3 + AddressSize;
                    // Reads bytes 4 to 3+AddressSize, most significant first. With AddressSize 2
                    // and bytes 0x01, 0x02, Address becomes 0x0102.
                    for (int i = len, j = 0; i >= 4; i--)
                    {
                        Address += (uint)buffer[i] * (uint)Math.Pow(256, j);
                        j++;
                    }
                }
                else
                {
                    Address = 0;
                }
                int pos = 3 + AddressSize + 1;

                ExtHeaders.Clear();
                ProtocolMessageHeader hdr = Header;
                // Each extension byte is parsed as a header too, so its own high bit decides
                // whether another extension byte follows.
                while (hdr.Ext)
                {
                    hdr = new ProtocolMessageHeader(buffer[pos]);
                    ExtHeaders.Add(buffer[pos]);
                    pos++;
                }

                // Everything after the extension headers up to the declared length is data. A
                // short buffer makes the copy throw, which the catch turns into Size 0.
                int dataLen = Size + 2 - pos;
                Data = new byte[dataLen];
                Array.Copy(buffer, pos, Data, 0, dataLen);
            }
            catch
            {
                Size = 0;
            }
        }

        public byte[] GetBytes()
        {
            List<byte> bytes = new List<byte>();
            bytes.Add(0);
            bytes.Add(0);
            bytes.Add(Header.GetByte());
            bytes.Add(AddressSize);
            // Writes the address most significant byte first. Positions above the low 4 bytes are
            // zero-filled, because Address holds only 32 bits.
            for (int i = AddressSize - 1; i >= 0; i--)
            {
                bytes.Add(i < 4 ? (byte)(Address >> (8 * i)) : (byte)0);
            }
            bytes.AddRange(ExtHeaders);
            bytes.AddRange(Data);
            // The length excludes the two placeholder bytes. For example, header, address size,
            // one extension byte and 4 data bytes give 7, written as 0x00, 0x07.
            int messageSize = bytes.Count - 2;
            bytes[0] = (byte)(messageSize / 256);
            bytes[1] = (byte)(messageSize % 256);
            return bytes.ToArray();
        }
    }

    public class ProtocolMessageHeader
    {
        public byte PDU_Type = 0;
        public bool Ctrl = false;
        public bool Res = false;
        public bool Ack = false;
        public bool Ext = false;

        public ProtocolMessageHeader()
        {
        }

        /// <summary>
        /// Bits 0 to 3 hold the PDU type; bits 4, 5, 6 and 7 hold Ctrl, Res, Ack and Ext.
        /// </summary>
        public ProtocolMessageHeader(byte b)
        {
            PDU_Type = (byte)(b & 0xf);
            Ctrl = ((b & 0x10) != 0);
            Res = ((b & 0x20) != 0);
            Ack = ((b & 0x40) != 0);
            Ext = ((b & 0x80) != 0);
        }

        public byte GetByte()
        {
            byte b = 0;
            // The PDU type is masked to 4 bits, so higher bits in the field are dropped.
            b |= (byte)(PDU_Type & 0xf);
            if (Ctrl) b |= 0x10;
            if (Res) b |= 0x20;
            if (Ack) b |= 0x40;
            if (Ext) b |= 0x80;
            return b;
        }
    }
}
