/*
 * Decodes the value of a special LRRP token whose layout is fixed by the token byte. Each
 * supported token reads latitude and longitude as OPAQUE_I4 values, then, depending on the token,
 * a radius, an altitude and an altitude accuracy, all from the same buffer. Every read advances
 * the shared idx, so after construction idx points just past the token's value for the caller's
 * next read.
 */
using System;

namespace MototrboProtocols
{
    public class SpecialTokenData : ITokenData
    {
        public OpaqueTokenData LatData { get; private set; }
        public OpaqueTokenData LongData { get; private set; }
        public FloatTokenData AltData { get; private set; }
        public FloatTokenData AltAccData { get; private set; }
        public FloatTokenData RadData { get; private set; }
        
        public SpecialTokenData( LRRPTokenDef tokenDef, byte[] data, ref int idx )
        {
            // The order of reads in each case must match the order of fields in the data, because
            // each read starts where the previous one left idx. Properties a token does not carry
            // stay null.
            switch( tokenDef.Token )
            {
                case ( byte ) MPTM_SPTK.TOKEN_VALUE_LL:
                    LatData = new OpaqueTokenData( TokenElementValuePrefix.OPAQUE_I4, data, ref idx );
                    LongData = new OpaqueTokenData( TokenElementValuePrefix.OPAQUE_I4, data, ref idx );
                    break;
                case ( byte ) MPTM_SPTK.TOKEN_VALUE_LLA:
                    LatData = new OpaqueTokenData( TokenElementValuePrefix.OPAQUE_I4, data, ref idx );
                    LongData = new OpaqueTokenData( TokenElementValuePrefix.OPAQUE_I4, data, ref idx );
                    // Altitude is read as a signed float, while radius and altitude accuracy are
                    // read as unsigned floats.
                    AltData = new FloatTokenData( TokenElementValuePrefix.SFLOATVAR, data, ref idx );
                    break;
                case ( byte ) MPTM_SPTK.TOKEN_VALUE_LLAND:
                    LatData = new OpaqueTokenData( TokenElementValuePrefix.OPAQUE_I4, data, ref idx );
                    LongData = new OpaqueTokenData( TokenElementValuePrefix.OPAQUE_I4, data, ref idx );
                    AltData = new FloatTokenData( TokenElementValuePrefix.SFLOATVAR, data, ref idx );
                    AltAccData = new FloatTokenData( TokenElementValuePrefix.UFLOATVAR, data, ref idx );
                    break;
                // Tokens with a radius read it right after longitude and before any altitude
                // fields.
                case ( byte ) MPTM_SPTK.TOKEN_VALUE_LLU:
                    LatData = new OpaqueTokenData( TokenElementValuePrefix.OPAQUE_I4, data, ref idx );
                    LongData = new OpaqueTokenData( TokenElementValuePrefix.OPAQUE_I4, data, ref idx );
                    RadData = new FloatTokenData( TokenElementValuePrefix.UFLOATVAR, data, ref idx );
                    break;
                case ( byte ) MPTM_SPTK.TOKEN_VALUE_LLUA:
                    LatData = new OpaqueTokenData( TokenElementValuePrefix.OPAQUE_I4, data, ref idx );
                    LongData = new OpaqueTokenData( TokenElementValuePrefix.OPAQUE_I4, data, ref idx );
                    RadData = new FloatTokenData( TokenElementValuePrefix.UFLOATVAR, data, ref idx );
                    AltData = new FloatTokenData( TokenElementValuePrefix.SFLOATVAR, data, ref idx );
                    break;
                case ( byte ) MPTM_SPTK.TOKEN_VALUE_LLUAND:
                    LatData = new OpaqueTokenData( TokenElementValuePrefix.OPAQUE_I4, data, ref idx );
                    LongData = new OpaqueTokenData( TokenElementValuePrefix.OPAQUE_I4, data, ref idx );
                    RadData = new FloatTokenData( TokenElementValuePrefix.UFLOATVAR, data, ref idx );
                    AltData = new FloatTokenData( TokenElementValuePrefix.SFLOATVAR, data, ref idx );
                    AltAccData = new FloatTokenData( TokenElementValuePrefix.UFLOATVAR, data, ref idx );
                    break;
                // These four named tokens share the default path, so they throw just as an unknown
                // token does, before idx has moved.
                case ( byte ) MPTM_SPTK.TOKEN_VALUE_ALTN:
                case ( byte ) MPTM_SPTK.TOKEN_VALUE_ALTND:
                case ( byte ) MPTM_SPTK.TOKEN_VALUE_LLD:
                case ( byte ) MPTM_SPTK.TOKEN_VALUE_LLND:
                default:
                    throw new Exception( "SpecialTokenData: Special token not supported.  " + tokenDef.Token );
            }
        }
    }
}
