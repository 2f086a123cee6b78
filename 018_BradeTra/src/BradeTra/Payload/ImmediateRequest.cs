/*
 * Represents a request for a set of fields as a bitmask, registered as packet type 1 through its
 * attribute. Each field is a single-bit value: bit j of payload byte k stands for field 1 << (j +
 * 8k). unserialize fills the list of a new instance and ignores the instance it is called on.
 * serialize does the reverse and sizes the output by the widest field in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BradeTra.Payload
{
    [ProtocolPacket(1)]
    public class ImmediateRequest : IParser, ISerializer
    {
        /// <summary>
        /// Each entry is expected to be a single-bit value, as unserialize produces, such as 1, 4
        /// or 256.
        /// </summary>
        private readonly List<uint> requestedFields;

        #region ctor

        public ImmediateRequest()
        {
            requestedFields = new List<uint>();
        }

        #endregion

        #region IParser Members

        public object unserialize(byte[] bytes, uint offset, uint length)
        {
            ImmediateRequest imm = new ImmediateRequest();
            // Covers only the slice [offset, offset + length). For example, byte 0x05 at the slice
            // start yields fields 1 and 4, and bit 0 of the next byte yields 256.
            for (uint i = offset; i < offset + length; i++)
            {
                byte currentByte = bytes[i];
                for (int j = 0; j < 8; j++)
                {
                    byte b = (byte)(1 << j);
                    int f = currentByte & b;
                    if (f == b)
                    {
                        int s = ((int)(i - offset)) * 8;
                        imm.requestedFields.Add((uint)(f << s));
                    }
                }
            }

            return imm;
        }

        #endregion

        #region ISerializer Members

        public byte[] serialize(object obj)
        {
            if (obj is ImmediateRequest)
            {
                ImmediateRequest req = (ImmediateRequest) obj;
                // Sorts the list of the object passed in, in place, not a copy.
                req.requestedFields.Sort();
                int maxBytes = req.calculateNumberBytes();
                // An empty list gives a maximum of 0, so the result is an empty array.
                byte[] bytesReq = new byte[maxBytes];
                foreach (uint reqField in req.requestedFields)
                {
                    // This is the index of the value's highest byte. Field 256 needs 9 bits, which
                    // is 2 bytes, so index 1 gets 256 >> 8 = 0x01.
                    int reqBytes = this.calculateNumberBytes(reqField) - 1;
                    byte value = (byte)(reqField >> reqBytes * 8);
                    bytesReq[reqBytes] = (byte)(bytesReq[reqBytes] | value);
                }
                return bytesReq;
            }
            else
                throw new SpriteProtocolException("incorrect type.");
        }

        /// <summary>
        /// Returns at least 1, even for 0, because the bit count starts at 1.
        /// </summary>
        private int calculateNumberBytes(uint temp)
        {
            int number = 1;
            // count how many bits we need to represent it
            while ((temp = temp >> 1) != 0)
            {
                number++;
            }

            // and how many bytes is that
            int numBytes = (number + 7) / 8;
            return numBytes;
        }

        private int calculateNumberBytes()
        {
            int max = 0;
            foreach (uint r in requestedFields)
            {
                max = Math.Max(max, calculateNumberBytes(r));
            }
            return max;
        }

        #endregion


    }
}
