/*
 * Decodes values from a byte buffer: big-endian fixed-width integers, 7-bit variable-length
 * integers and fractions, opaque byte runs and packed timestamps. Every reader except boolean uses
 * one cursor rule. ix_p is the read position and max_len the end bound, checked in place of
 * buf.Length. On success the value is written and ix_p moves past the field; on failure false is
 * returned and ix_p stays put. The float readers are built from uintvar and sintvar, so reads can
 * be chained on one cursor and stopped at the first false.
 */
using System;

namespace BradeTra
{
    public static class SpriteParse
    {
        public static bool U8( ref byte x_p, byte[] buf, uint max_len, ref uint ix_p )
        {
            uint ix = ix_p;

            if ( ix + 1 > max_len )
                return false;

            x_p = buf[ix];
            ix_p = ix + 1;
            return true;
        }

        public static bool U16( ref UInt16 x_p, byte[] buf, uint max_len, ref uint ix_p )
        {
            uint ix = ix_p;

            if ( ix + 2 > max_len )
                return false;

            // Most significant byte first: 0x12 0x34 yields 0x1234.
            x_p = (ushort) ( (buf[ix] << 8) | (buf[ix+1]) );
            ix_p = ix + 2;
            return true;
        }

        public static bool U32( ref UInt32 x_p, byte[] buf, uint max_len, ref uint ix_p )
        {
            uint ix = ix_p;

            if ( ix + 4 > max_len )
                return false;

            x_p = (UInt32) (buf[ix] << 24 | buf[ix+1] << 16 | buf[ix+2] << 8 | buf[ix+3]);
            ix_p = ix + 4;
            return true;
        }

        /// <summary>
        /// Each byte contributes its low 7 bits, most significant group first, and a clear high bit
        /// ends the value. For example, 0x81 0x00 gives (1 &lt;&lt; 7) | 0 = 128. Reaching max_len
        /// before a terminating byte returns false.
        /// </summary>
        public static bool uintvar( ref UInt32 x_p, byte[] buf, uint max_len, ref uint ix_p )
        {
            uint ix = ix_p;
            UInt32 x = 0;
            while ( ix < max_len )
            {
                byte c = buf[ix++];
                x = ( x << 7 ) | ( c & 0x7Fu );

                if ( ( c & 0x80 ) == 0 )
                {
                    x_p = x;
                    ix_p = ix;
                    return true;
                }
            }
            return false;
        }

        public static bool sintvar( ref Int32 x_p, byte[] buf, uint max_len, ref uint ix_p )
        {
            uint ix = ix_p;
            Int32 x = 0;

            if ( ix >= max_len )
                return false;
            byte c = buf[ix++];

            // The first byte carries the sign in bit 0x40. Masking with 0xbf clears only that bit,
            // keeping the continuation bit and six value bits, so 0x65 gives magnitude 0x25 = 37
            // with the sign set, that is -37.
            bool sign = ( c & 0x40 ) > 0;
            c = ( byte )( c & 0xbf );

            while ( ix <= max_len )
            {
                x = ( x << 7 ) | ( c & 0x7F );
                if ( ( c & 0x80 ) == 0 )
                {
                    x_p = sign ? -x : x;
                    ix_p = ix;
                    return true;

                }
                // A continuation bit on the byte at max_len - 1 means the value is cut off, so the
                // loop stops and false is returned.
                if ( ix == max_len )
                    break;
                c = buf[ix++];
            }
            return false;
        }

        /// <summary>
        /// Like uintvar, but least significant group first: the byte at ix_p + k is shifted left by
        /// 7k. So 0x81 0x01 gives 1 + (1 &lt;&lt; 7) = 129.
        /// </summary>
        public static bool bitmaskvar( ref UInt32 x_p, byte[] buf, uint max_len, ref uint ix_p )
        {
            uint ix = ix_p;
            UInt32 x = 0;
            while ( ix < max_len )
            {
                byte c = buf[ix];
                x += (UInt32)(c & 0x7F) << (7 * (int)(ix - ix_p));
                ix++;
                if ( ( c & 0x80 ) == 0 )
                {
                    ix_p = ix;
                    x_p = x;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An unsigned integer part is followed by a fraction whose uintvar value is divided by 128
        /// once per fraction byte. So 0x02 0x40 gives 2 + 64/128 = 2.5, and a two-byte fraction
        /// 0x81 0x00 adds 128/16384 = 0.0078125.
        /// </summary>
        public static bool ufloatvar( ref double x_p, byte[] buf, uint max_len, ref uint ix_p )
        {
            uint ix = ix_p;
            double x = 0;

            UInt32 upper = 0;
            UInt32 lower = 0;
            if ( !uintvar( ref upper, buf, max_len, ref ix ) )
                return false;
            UInt32 temp = ix;
            if ( !uintvar( ref lower, buf, max_len, ref ix ) )
                return false;
            x = lower;
            while ( temp++ < ix )
                x /= 128;
            x += upper;

            ix_p = ix;
            x_p = x;
            return true;
        }

        public static bool sfloatvar( ref double x_p, byte[] buf, uint max_len, ref uint ix_p )
        {
            uint ix = ix_p;
            double x = 0;

            Int32 upper = 0;
            uint lower = 0;
            if ( !sintvar( ref upper, buf, max_len, ref ix ) )
                return false;
            uint temp = ix;
            if ( !uintvar( ref lower, buf, max_len, ref ix ) )
                return false;
            x = lower;
            while ( temp++ < ix )
                x /= 128;
            // The magnitude is built first and the sign is taken from the raw first byte, because
            // sintvar returns 0 for a negative value whose integer part is zero. This way 0x40
            // 0x40 still decodes as -0.5.
            x += Math.Abs( upper );
            // The sign flag of the integer part applies to the fraction too: 0x65 0x40 is -37.5.
            if ( ( buf[ix_p] & 0x40 ) > 0 )
                x = -x;

            ix_p = ix;
            x_p = x;
            return true;
        }


        /// <summary>
        /// Copies nbytes into the start of data; data must have room for nbytes or Array.Copy
        /// throws.
        /// </summary>
        public static bool opaqueN( byte[] data, uint nbytes, byte[] buf, uint max_len, ref uint ix_p )
        {
            uint ix = ix_p;
            if ( ix + nbytes > max_len )
                return false;
            Array.Copy( buf, ix, data, 0, nbytes );
            ix_p = ix + nbytes;
            return true;
        }

        /// <summary>
        /// Unlike the other readers, this one takes an int cursor and length, throws
        /// ArgumentException instead of returning false, and treats any nonzero byte as true.
        /// </summary>
        public static bool boolean( byte[] buffer, ref int offset, int length )
        {
            if ( offset + 1 > length )
            {
                throw new ArgumentException( "Failed to parse boolean" );
            }
            bool value = buffer[offset] == 0 ? false : true;
            offset = offset + 1;
            return value;
        }

        //Time-of-day (ToD) is a 40 bit binary field from the MSB as follows:
        //year -> 14 bits
        //month -> 4 bits
        //day -> 5 bits
        //hour -> 5 bits
        //minute -> 6 bits
        //seconds -> 6 bits
        public static bool datetime( out DateTime datetime, byte[] buf, uint max_len, ref uint ix_p )
        {
            uint ix = ix_p;

            if ( ix + 5 > max_len )
            {
                datetime = new DateTime();
                return false;
            }

            // The five bytes are assembled big-endian into the low 40 bits, so seconds sit in the
            // lowest six bits and the year in the top fourteen.
            UInt64 b = 0;
            b = (UInt64)buf[ix+4];
            b = b + ( (UInt64)buf[ix+3] << 8 );
            b = b + ( (UInt64)buf[ix+2] << 16 );
            b = b + ( (UInt64)buf[ix+1] << 24 );
            b = b + ( (UInt64)buf[ix] << 32 );

            UInt64 second = b & 0x3F;
            UInt64 minute = ( b >> 6 ) & 0x3F;
            UInt64 hour = ( b >> 12 ) & 0x1F;
            UInt64 day = ( b >> 17 ) & 0x1F;
            UInt64 month = ( b >> 22 ) & 0xF;
            UInt64 year = ( b >> 26 ) & 0x3FFF;

            // DateTime throws for field values it cannot hold, such as month 0, hour 24 or more,
            // February 30 or a year above 9999. That throw is reported as false, with ix_p
            // unchanged.
            try
            {
                datetime = new DateTime( ( int )year, ( int )month, ( int )day, ( int )hour, ( int )minute, ( int )second, System.DateTimeKind.Utc );
            }
            catch
            {
                datetime = new DateTime();
                return false;
            }

            ix_p = ix + 5;
            return true;
        }
    }
}
