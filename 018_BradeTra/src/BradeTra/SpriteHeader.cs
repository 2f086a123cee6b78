/*
 * Builds and parses the header in front of each payload. The header is a 0xFA marker, a byte
 * packing protocol and version, a uintvar message length, a byte holding the message type with ack
 * and emergency flags, and a uintvar transaction ID. createPacketBytes writes these in order,
 * derives the length from the payload, records the header size in TotalHeaderLength and appends
 * the payload. parse reads the same fields back and sets TotalHeaderLength to the bytes it
 * consumed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using mototrbo_lib;

namespace BradeTra
{
    public class SpriteHeader
    {
        private const int MIN_HEADER_SIZE = 5;
        private const byte FIRST_BYTE = (byte)0xFA;
        public byte ProtocolNumber { get; set; }

        public byte VersionNumber { get; set; }

        public UInt32 MessageLength { get; set; }

        public bool IsRadioInEmergency { get; set; }

        public bool IsAckRequested { get; set; }

        public byte MessageType { get; set; }

        public UInt32 TransactionID { get; set; }

        public UInt32 TotalHeaderLength { get; set; }

        public SpriteHeader()
        {
            ProtocolNumber = 1;
            VersionNumber = 0;
            IsRadioInEmergency = false;
            IsAckRequested = false;
            MessageLength = 2;
            MessageType = 0;
            TransactionID = 0;   
            TotalHeaderLength = MIN_HEADER_SIZE;
        }

        private byte packProtocolAndVersion()
        {
            byte protocolAndVersion = 0x00;
            // Version takes bits 0 to 2 and protocol bits 3 to 6; with the defaults, protocol 1
            // and version 0 pack to 0x08.
            protocolAndVersion = (byte)(protocolAndVersion | (VersionNumber & 0x07));
            protocolAndVersion = (byte)(protocolAndVersion | (byte)(((ProtocolNumber) & 0x0F) << 3));  
            return protocolAndVersion;
        }

        //Message length includes the transaction id length.
        public byte[] createPacketBytes(byte[] payload)
        {         
            List<byte> bytes = new List<byte>();
            
            bytes.Add(FIRST_BYTE);

            // IsAckRequested and IsRadioInEmergency are written into bits 6 and 7 of the type
            // byte, where parse reads them.
            byte versionAndProtocol = packProtocolAndVersion();
            bytes.Add(versionAndProtocol);

            byte[] transIDBytes = new byte[10];
            uint transIDOffset = 0;
            UInt32 transactionID = TransactionID;
            // transIDOffset ends as the number of encoded bytes; it feeds the length below and
            // bounds the copy loop.
            bool serializedSuccessfully = SpriteFormat.uintvar(ref transactionID, transIDBytes, (uint) transIDBytes.Length, ref transIDOffset);
            if(!serializedSuccessfully)
            {
                throw new ArgumentException("Unable to serialize transaction ID");
            }

            byte[] lengthBytes = new byte[10];
            uint lengthOffset = 0;
            // The length counts the type byte, the transaction ID bytes and the payload, but not
            // the marker, the protocol byte or the length field itself. A 3-byte payload with a
            // one-byte transaction ID gives 5. The MessageLength property is not read here.
            UInt32 messageLength = (UInt32) (payload.Length + 1 + transIDOffset);
            serializedSuccessfully = SpriteFormat.uintvar(ref messageLength, lengthBytes, (uint) lengthBytes.Length, ref lengthOffset);
            if(!serializedSuccessfully)
            {
                throw new ArgumentException("Unable to serialize length");
            }

            for(int i = 0; i < lengthOffset; i++)
            {
                bytes.Add(lengthBytes[i]);
            }
            // MessageType is not masked, so a value above 0x3F would set the ack or emergency bits
            // on the wire.
            bytes.Add((byte)(MessageType | (IsAckRequested ? 0x40 : 0) | (IsRadioInEmergency ? 0x80 : 0)));

            for(int i = 0; i < transIDOffset; i++)
            {
                bytes.Add(transIDBytes[i]);
            }

            // This is recorded before the payload is appended, so it covers only header bytes, and
            // each call overwrites it.
            TotalHeaderLength = (uint)bytes.Count;

            bytes.AddRange(payload);

            return bytes.ToArray();
        }


        public static SpriteHeader parse(byte[] bytes, uint offset, uint length)
        {
            uint startIdx = offset;
            
            //Ensure at least 1 byte...
            if (length < 1) throw new ArgumentOutOfRangeException("Length must be greater than 0");
            // The range checks run first, so an empty or oversized range fails with
            // ArgumentOutOfRangeException before any protocol check.
            if ((offset + length) > bytes.Length) throw new ArgumentOutOfRangeException("Specified range greater than number of bytes.");

            if (length < MIN_HEADER_SIZE) throw new SpriteProtocolException("Need at least " + MIN_HEADER_SIZE + " bytes for valid header");
            if (bytes[offset] != FIRST_BYTE) throw new SpriteProtocolException("Invalid first byte. Expected " + FIRST_BYTE + ", was " + bytes[offset]);
         
            SpriteHeader ret = new SpriteHeader();
            
            //Parse the protocol and version byte.
            offset += 1;
            byte back = bytes[offset];
            // Mask 0x78 selects bits 3 to 6, undoing packProtocolAndVersion: 0x08 gives protocol
            // 1, version 0.
            ret.ProtocolNumber = (byte) ((back & 0x78) >> 3);
            ret.VersionNumber = (byte) (back & 0x07);

            //Move to the next byte.
            offset += 1;
            ret.MessageLength = parseUint(bytes,ref offset, startIdx + length);

            //Parse out the flag bits and the message type
            byte fieldsByte = bytes[offset];
            ret.IsAckRequested = BitUtils.GetBit(6, fieldsByte);
            ret.IsRadioInEmergency = BitUtils.GetBit(7, fieldsByte);

            // The low six bits are the type, matching the 0x40 and 0x80 flags written by
            // createPacketBytes.
            ret.MessageType = (byte)(fieldsByte & 0x3F);
           
            //move to the next byte
            offset += 1;
            ret.TransactionID = parseUint(bytes, ref offset, startIdx + length);

            // Each uintvar read advances offset, so this difference is the actual header size
            // rather than MIN_HEADER_SIZE.
            ret.TotalHeaderLength = offset - startIdx;         

            return ret;
        }


        private static UInt32 parseUint(byte[] bytes, ref uint offset, uint maxLength)
        {
            UInt32 ret = 0;
            // The decoder advances the caller's offset by ref and stops at maxLength, which is the
            // end of the given range.
            bool success = SpriteParse.uintvar(ref ret, bytes, maxLength, ref offset);           
            if (!success) throw new SpriteProtocolException("Unable to parse variable unsigned int.");         
             
            return ret;
        }
    }
}
