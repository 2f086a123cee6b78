/*
 * Decodes an unsigned token value, either one raw byte or a variable-length integer, and moves the
 * caller's index past what was read; other prefixes throw.
 */
using System;

namespace MototrboProtocols
{
    public class UIntTokenData : ITokenData
    {
        public uint Value { get; private set; }

        public UIntTokenData(TokenElementValuePrefix prefix, byte[] data, ref int idx)
        {
            int dataLength = 0;
            switch(prefix)
            {
                case (TokenElementValuePrefix.UINT8):
                    // UINT8 steps the index by one through idx++; dataLength is used only by the
                    // UINTVAR branch.
                    Value = data[idx++];
                    break;
                case (TokenElementValuePrefix.UINTVAR):
                    dataLength = 0;
                    Value = LRRPBinaryEncoding.ToUIntVar(data, idx, out dataLength);
                    idx = idx + dataLength;
                    break;
                default:
                    throw new Exception("UIntTokenData: Token type not supported.  " + prefix);
            }
        }     
    }
}
