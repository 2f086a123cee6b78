/*
 * Reads an opaque token value whose length comes from its prefix. It copies those bytes into Data,
 * folds them into Value as a big-endian integer, and leaves the caller's index just past the data.
 */
using System;

namespace MototrboProtocols
{
    public class OpaqueTokenData : ITokenData
    {
        public long Value { get; private set; }

        public byte[] Data { get; private set; }

        public OpaqueTokenData(TokenElementValuePrefix prefix, byte[] data, ref int idx)
        {
            int dataLength = 0;
            
            switch(prefix)
            {
                case(TokenElementValuePrefix.OPAQUE_I0):
                    dataLength = 0;
                    break;
                case(TokenElementValuePrefix.OPAQUE_I):
                    // For OPAQUE_I the length is the next byte, and idx++ steps past it before the
                    // data is copied.
                    dataLength = data[idx++];
                    break;
                case(TokenElementValuePrefix.OPAQUE_I1):
                    dataLength = 1;
                    break;
                case(TokenElementValuePrefix.OPAQUE_I4):
                    dataLength = 4;
                    break;
                case(TokenElementValuePrefix.OPAQUE_I5):
                    dataLength = 5;
                    break;
                case(TokenElementValuePrefix.OPAQUE_T):
                default:
                    throw new Exception("OpaqueTokenData: Token type not supported.  " + prefix);               
            }

            Data = new byte[dataLength];
            
            Buffer.BlockCopy(data, idx, Data, 0, dataLength);
            
            Value = 0;

            for(int i = 0; i < Data.Length; i++)
            {
                // Earlier bytes are more significant: Data 0x01 0x02 gives 0x0102 = 258, and an
                // empty Data leaves Value at 0.
                Value = Value + ((long)Data[i] << 8 * (Data.Length - i - 1));
            }

            idx = idx + dataLength;
        }
    }
}
