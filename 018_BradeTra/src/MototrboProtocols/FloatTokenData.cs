/*
 * Decodes a float token value for the signed or unsigned float-var prefix and advances the
 * caller's index past the bytes the decoder reports consuming. Any other prefix throws with the
 * index unchanged.
 */
using System;

namespace MototrboProtocols
{
    public class FloatTokenData : ITokenData
    {
        public float Value { get; private set; }

        public FloatTokenData(TokenElementValuePrefix prefix, byte[] data, ref int idx)
        {
            int dataLength = 0;

            switch(prefix)
            {
                case(TokenElementValuePrefix.SFLOATVAR):
                    Value = LRRPBinaryEncoding.ToSFloatVar(data, idx, out dataLength);
                    break;
                case(TokenElementValuePrefix.UFLOATVAR):
                    Value = LRRPBinaryEncoding.ToUFloatVar(data, idx, out dataLength);
                    break;
                default:
                    throw new Exception("FloatTokenData: Token type not supported.  " + prefix);
            }
            idx = idx + dataLength;
        }
    }
}
