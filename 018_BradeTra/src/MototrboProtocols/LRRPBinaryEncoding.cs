using System;
using System.IO;
using System.Text;

namespace MototrboProtocols
{
    /// <summary>
    /// This class encodes / decodes data per LRRP Rev A spec
    /// </summary>
    public class LRRPBinaryEncoding
    {
        /// <summary>
        /// Self-check that throws on the first mismatch. Example: 0x82 0x8F 0x25 gives
        /// ((2·128)+15)·128+37 = 34725.
        /// </summary>
        public static void Test()
        {
            byte[] bytes = new byte[1];
            bytes[0] = 37;
            TestToUIntVar(bytes, 37, 1);

            bytes = new byte[2];
            bytes[0] = 0x81;
            bytes[1] = 0x20;
            TestToUIntVar(bytes, 160, 2);

            TestToUIntVar(new byte[] { 0x82, 0x8F, 0x25 }, 34725, 3);


            // integer specs use only 7 bits data per byte. 
            bytes = new byte[1];
            bytes[0] = 37;
            TestToSIntVar(bytes, 37, 1);

            bytes = new byte[2];
            bytes[0] = 0xC1;
            bytes[1] = 0x20;
            TestToSIntVar(bytes, -160, 2);


            // test unsigned floats
            bytes = new byte[2];
            bytes[0] = 0x25;
            bytes[1] = 0x40;
            TestUFloatVar(bytes, 37.5f);

            bytes = new byte[3];
            bytes[0] = 0x25;
            bytes[1] = 0xC0;
            TestUFloatVar(bytes, 37.5f);

            TestUFloatVar(new byte[] { 0x81, 0x20, 0x07 }, 160.05469f);
            TestUFloatVar(new byte[] { 0x81, 0x20, 0x87, 0x57 }, 160.06f);


            // test signed floats
            bytes = new byte[2];
            bytes[0] = 0x65;
            bytes[1] = 0x40;
            TestSFloatVar(bytes, -37.5f);

            TestSFloatVar(new byte[] { 0xC1, 0x20, 0x87, 0x57 }, -160.06f);
            DecodeDatetime(new byte[] { 0x1f, 0x4d, 0xbc, 0x77, 0x80 });


            TestToUIntVar(UIntVarToBytes(0), 0, 1);
            TestToUIntVar(UIntVarToBytes(1), 1, 1);
            TestToUIntVar(UIntVarToBytes(127), 127, 1);
            TestToUIntVar(UIntVarToBytes(128), 128, 2);
            TestToUIntVar(UIntVarToBytes(160), 160, 2);
            TestToUIntVar(UIntVarToBytes(34725), 34725, 3);
        }
        #region UIntVar
        public static void TestToUIntVar(byte[] data, uint res, int resLen)
        {
            int len1 = 0; 
            uint test = ToUIntVar(data, 0, out len1);
            if (test != res || len1 != resLen)
            {
                throw new Exception("TestToUintVar() Failed");
            }
        }
        public static uint ToUIntVar(byte[] data, int idx)
        {
            int b = 0;
            return ToUIntVar(data, idx, out b);
        }
        /// <summary>
        /// first bit is continuation, 
        /// last 7 bits are data
        /// </summary>
        public static uint ToUIntVar(byte[] data, int idx, out int len)
        {
            len = 0;
            bool firstByte = true;
            UInt32 retVal = 0;
            while (firstByte)
            {
                byte b = data[idx++];
                firstByte = ((b >> 7) == 1);
                UInt32 val1 = (UInt32)(b & 0x7f);
                retVal = (retVal << 7) | val1;
                len++;
            }
            return retVal;
        }

        public static byte[] UIntVarToBytes(UInt32 val)
        {
            int idx = 1;
            if (val != 0)
            {
                // Number of 7-bit groups. Example: 128 gives log128 = 1, so 2 bytes 0x81 0x00.
                // Floating-point logs near exact powers of 128 can be off by one.
                idx = (int)(Math.Log(val) / Math.Log(128)) + 1;
            }
            MemoryStream ms = new MemoryStream();
            for (int t = 0; t < idx; t++)
            {
                byte b = (byte)((UInt32)(val >> (7 * (idx - t - 1))) & 0x7f);
                // Every byte but the last carries the continuation bit.
                if(t < (idx-1))
                    b += 0x80;
                ms.WriteByte(b);
            }
            return ms.ToArray();

     
        }
        #endregion

        #region SIntVar
        public static void TestToSIntVar(byte[] data, int res, int resLen)
        {
            int len = 0;
            int test = ToSIntVar(data, 0, out len);
            if (test != res || len != resLen)
            {
                throw new Exception("TestToSIntVar() Failed");
            }
        }
        public static int ToSIntVar(byte[] data, int idx)
        {
            int b = 0;
            return ToSIntVar(data, idx, out b);
        }
        /// <summary>
        /// first bit is continuation, 
        /// last 7 bits are data
        /// 
        /// In first byte, 7-bit is sign
        /// </summary>
        public static int ToSIntVar(byte[] data, int idx, out int len)
        {
            len = 0;
            bool firstByte = true;
            int retVal = 0;
            bool sign = false;
            while (firstByte)
            {
                byte b = data[idx++];
                firstByte = ((b >> 7) == 1);
                uint val1 = 0;
                if (len == 0) //first byte
                {
                    sign = ((b >> 6) & 1) == 1;
                    val1 = (UInt32)(b & 0x3f);
                    retVal = (int)((retVal << 6) | val1);
                }
                else
                {
                    val1 = (UInt32)(b & 0x7f);
                    retVal = (int)((retVal << 7) | val1);
                }
                len++;
            }
            if (sign) retVal = -retVal;
            return retVal;
        }
        #endregion



        #region UFloatVar
        public static void TestUFloatVar(byte[] data, float val)
        {
            int len = 0;
            float test = ToUFloatVar(data, 0, out len);
            if (test != val)
            {
                throw new Exception("TestUFloatVar() Failed");
            }
        }
        /// <summary>
        /// The integer part is a UIntVar, followed by a UIntVar
        /// holding the fractional part, scaled by 128 per octet.
        /// </summary>
        public static float ToUFloatVar(byte[] data, int idx, out int len)
        {
            int mantLen = 0;
            UInt32 mantissa = ToUIntVar(data, idx, out mantLen);

            int expLen = 0;
            UInt32 exp = ToUIntVar(data, idx + mantLen, out expLen);

            len = mantLen + expLen;

            // The divisor counts bytes, including the continuation bits, so 0x87 0x57 gives
            // (7·128+87)/16384.
            return (float)mantissa + (float)exp / (float)Math.Pow(128, expLen);
        }
        #endregion

        #region SFloatVar

        public static void TestSFloatVar(byte[] data, float val)
        {
            int len = 0;
            float test = ToSFloatVar(data, 0, out len);
            if (test != val)
            {
                throw new Exception("TestSFloatVar() Failed");
            }
        }

        /// <summary>
        /// SFloatVar is basically a UFloatVar combined with the fact
        /// that the integer part may be negative: it is an SIntVar,
        /// having 6 bits for magnitude in 1st octet and 7 bits per
        /// magnitude in subsequent octets. The fractional part is a
        /// UIntVar, scaled by 128 per octet.
        /// </summary>
        public static float ToSFloatVar(byte[] data, int idx, out int len)
        {
            int mantLen = 0;
            Int32 mantissa = ToSIntVar(data, idx, out mantLen);

            int expLen = 0;
            UInt32 exp = ToUIntVar(data, idx + mantLen, out expLen);

            len = mantLen + expLen;

            // The sign is applied after the fraction is added, so -37.5 keeps its fraction as
            // negative.
            float res = Math.Abs(mantissa) + (float)exp / (float)Math.Pow(128, expLen);
            if (mantissa < 0)
                res = -res;
            return res;
        }
        #endregion

        #region DateTime

        /// <summary>
        /// This is a 40-bit signed integer denoting the UTC calendar date and 
        /// time (up to minute accuracy).
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static DateTime DecodeDatetime(byte[] data)
        {
            // The layout from the top is year, then 4 bits month, 5 bits day, 5 bits hour, 6 bits
            // minute, 6 bits second.
            if (data.Length != 5) throw new Exception("DecodeDatetime() must have 5 bytes.");
            UInt64 total = 0;
            for (int t = 0; t < 5; t++)
            {
                // The 5 bytes are read big-endian into 40 bits. The doubles stay exact because
                // every term is below 2^53.
                total += (UInt64)(data[t] * Math.Pow(256, 4 - t));
            }

            // year
            UInt64 year = (UInt64)(total / Math.Pow(2, 26));
            total -= (UInt64)(year * Math.Pow(2, 26));

            // month
            UInt64 month = (UInt64)(total / Math.Pow(2, 22));
            total -= (UInt64)(month * Math.Pow(2, 22));

            // day of month
            UInt64 day = (UInt64)(total / Math.Pow(2, 17));
            total -= (UInt64)(day * Math.Pow(2, 17));

            // hour in Day (UTC time)
            UInt64 hr = (UInt64)(total / Math.Pow(2, 12));
            total -= (UInt64)(hr * Math.Pow(2, 12));

            // Minute in Hour
            UInt64 min = (UInt64)(total / Math.Pow(2, 6));
            total -= (UInt64)(min * Math.Pow(2, 6));

            // Second in Minute
            UInt64 sec = total;

            // Field values out of range, such as month 0, make the DateTime constructor throw.
            return new DateTime((int)year, (int)month, (int)day,
                (int)hr, (int)min, (int)sec, 0, DateTimeKind.Utc);
        }
        #endregion

        #region Latitude Longitude
        /// <summary>
        /// Each location encoding will contain two 32-bit quantities for 
        /// representing Latitude and Longitude.
        /// 
        /// Latitude: These 32 bits are an unsigned integer constituting the 
        /// magnitude of the integer part of the true geographical latitude 
        /// (North and South) rotated about polar axis, multiplied by 
        /// 2**31 / 90 , with north latitude indicated by valid bit 
        /// 31= 0, and south latitude indicated by valid bit 31=1. 
        /// The maximum latitude magnitude is 90  and is made up 
        /// of '0' in bits 0 to 30 and '1' in bit 31 with northern latitude 
        /// indicated by a valid bit 31 = 0. Encoding for the north pole 
        /// is 0x40000000, and for the south pole is void. In either 
        /// instance, all other bits are set to '0' in longitude.
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public static float DecodeLat(UInt32 i)
        {
            // north/south pole
            if (i == 0x40000000) return 90;  // the rest are 0x0, so 90.0 is all docs indicate.

            // Decoding depends on the comparison and the sign of the divisor together; 0x80000000
            // itself counts as not north.
            bool north = i > 0x80000000;
            i &= 0x7FFFFFFF;
            // The magnitude is scaled by 90/2^31 with a negative divisor, so the sign comes out of
            // this step and the next one.
            float res = (float)i * 90 / -2147483647;
            if (!north)
                res *= -1;
            return res;
        }

        /// <summary>
        /// Longitude: These 32 bits are a twos complement number 
        /// constituting the integer part of the true geographical longitude 
        /// (East / West) rotated about polar axis, multiplied by 
        /// 2 ** 31 / 180, with east longitude indicated by a positive number.
        /// The maximum aviation  longitude magnitude  is 180  and is  
        /// made up of '1' in bit 31 and '0' in bits 0 to 30, with eastern 
        /// longitude indicated by a '1' in bit 31. The maximum terrestrial 
        /// /mapping longitude magnitude  is 90  and is made up of '0' in bits 
        /// 0 to 30 and '1' in bit 31, with eastern longitude indicated by a 
        /// valid bit 31 = 0. In aviation applications, the bits 0 to 30 set to 
        /// 0X7FFFFFFF and bit 31 set to  1 to represent the 
        /// International Date Line. 
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public static float DecodeLon(UInt32 i)
        {
            // Read as two's complement, so values with bit 31 set come out negative. 2^32/360
            // counts per degree: 0x40000000 gives 90.
            Int32 z = (Int32)i;
            float res = (float)z / (float)Math.Pow(2, 32);
            return res * 360;
        }
        #endregion

        #region OpaqueVal
        /// <summary>
        /// like UIntVar, but there's no continuation bit
        /// </summary>
        /// <returns></returns>
        public static byte[] OpaqueValToBytes(uint val)
        {
            // Unused; Math.Log(0) is negative infinity and does not throw.
            double ld = Math.Log(val);
            int idx = 1;

            if (val != 0)
            {
                // Minimal big-endian byte count, with a 1-byte length prefix. Example: 256 gives
                // 02 01 00.
                idx = (int)(Math.Log(val) / Math.Log(256)) + 1;
            }
            byte[] data = new byte[1 + idx];
            data[0] = (byte)idx;
            for (int t = 0; t < idx; t++)
            {
                byte b = (byte)((UInt32)(val >> ((idx - t - 1) * 8)) & 0xff);
                data[t+1] = b;
            }
            return data;
        }

        #endregion







    }
}
