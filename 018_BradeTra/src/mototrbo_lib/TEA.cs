/*
 * Runs the 32-round TEA block cipher on one 8-byte block, encrypting or decrypting with a 128-bit
 * key given as a hex string. Both directions use the same helpers: GetXY splits the input into the
 * two 32-bit halves y and z, GetKeyBytes and GetABCD turn the key into four round words, and GetW
 * orders the result words before they are written into w at offsets 0 and 4. The mode arguments
 * m1, m2 and m3 each take 0 to 3 and choose whether words are taken in order or reversed, and
 * whether each word also passes through a network byte-order swap.
 */
using System;
using System.Net;
using System.Net.Sockets;
using ValneTia.Common.ExtensionMethods;

namespace mototrbo_lib
{
    class TEA
    {
        #region WORKING_FUNC
        /// <summary>
        /// Encrypts the first 8 bytes of v: sum grows by delta before each of the 32 rounds, and
        /// each round updates y from z with key words a and b, then z from the new y with c and d.
        /// </summary>
        public static void Encipher(byte[] v, ref byte[] w, string key, int m1, int m2, int m3, int m4)
        {
            uint[] y_z = GetXY(v, m1);
            uint y = y_z[0];
            uint z = y_z[1];

            uint sum = 0;
            // 0x9E3779B9 is the standard TEA round constant; the additions and shifts wrap modulo
            // 2^32 because the values are uint and C# arithmetic is unchecked by default.
            uint delta = 0x9E3779B9;

            byte[] keyBytes = GetKeyBytes(key);
            uint[] abcd = GetABCD(keyBytes, m2);
            uint a = abcd[0];
            uint b = abcd[1];
            uint c = abcd[2];
            uint d = abcd[3];

            uint n = 32; /* iterations */
            while (n-- > 0)
            {
                sum += delta;
                y += ((z << 4) + a) ^ (z + sum) ^ ((z >> 5) + b);
                z += ((y << 4) + c) ^ (y + sum) ^ ((y >> 5) + d);
            }

            // w is filled in place, not replaced, so the caller's array receives the two words at
            // offsets 0 and 4.
            uint[] ww = GetW(y, z,m3);
            w.Write(0, (int)ww[0]);
            w.Write(4, (int)ww[1]);
        }

        /// <summary>
        /// Undoes Encipher: the rounds run in reverse, restoring z before y, and sum steps down by
        /// delta after each round, so it must start at the value Encipher's sum reaches after its
        /// 32 rounds.
        /// </summary>
        public static void Decipher(byte[] v, ref byte[] w, string key, int m1, int m2, int m3, int m4)
        {
            uint[] y_z = GetXY(v, m1);
            uint y = y_z[0];
            uint z = y_z[1];

            // computed as int32 is then coerced to number in the range 0..2**32-1 (as per ECMA-262)
            uint sum = 0xC6EF3720;
            // The starting sum 0xC6EF3720 is 32 × delta, that is 0x13C6EF3720, truncated to 32
            // bits; changing the round count in only one method breaks decryption.
            uint delta = 0x9E3779B9;

            byte[] keyBytes = GetKeyBytes(key);
            uint[] abcd = GetABCD(keyBytes, m2);
            uint a = abcd[0];
            uint b = abcd[1];
            uint c = abcd[2];
            uint d = abcd[3];


            uint n = 32; /* iterations */
            while (n-- > 0)
            {
                // Each step subtracts the same mix that Encipher added, computed from the partner
                // word that is already restored, which is why z comes before y here.
                z -= ((y << 4) + c) ^ (y + sum) ^ ((y >> 5) + d);
                y -= ((z << 4) + a) ^ (z + sum) ^ ((z >> 5) + b);
                sum -= delta;
            }

            // ByteHelper.WriteInt32 passes to the same Write extension that Encipher calls
            // directly.
            uint[] ww = GetW(y, z,m3);
            ByteHelper.WriteInt32(w, 0, (int)ww[0]);
            ByteHelper.WriteInt32(w, 4, (int)ww[1]);
        }
        #endregion

        // turn the hex string into bytes ( 32 hex => 16 bytes)
        private static byte[] GetKeyBytes(string s)
        {
            // Takes two hex characters per byte, so "3F" gives 0x3F. The buffer is fixed at 16
            // bytes: more than 32 characters overruns it, an odd length reads past the end of the
            // string, non-hex characters make Convert.ToByte throw, and a shorter string leaves
            // the trailing bytes zero.
            byte[] kb = new byte[16];
            int kbIdx = 0;
            for (int i = 0; i < s.Length; i += 2)
            {
                string si = s[i].ToString() + s[i + 1].ToString();
                kb[kbIdx++] = Convert.ToByte(si, 16); // interpret as base 16 int
            }
            return kb;
        }

        /// <summary>
        /// m1 = 0 reads bytes 0–3 then 4–7 in host byte order, 1 swaps the two words, and 2 and 3
        /// do the same but pass each word through ntoh, so it is read as big-endian.
        /// </summary>
        private static uint[] GetXY(byte[] v, int m1)
        {
            if (m1 == 0)
            {
                uint[] t = new uint[2];
                t[0] = (uint)BitConverter.ToInt32(v, 0);
                t[1] = (uint)BitConverter.ToInt32(v, 4);
                return t;
            }
            else if (m1 == 1)
            {
                uint[] t = new uint[2];
                t[0] = (uint)BitConverter.ToInt32(v, 4);
                t[1] = (uint)BitConverter.ToInt32(v, 0);
                return t;
            }
            else if (m1 == 2)
            {
                uint[] t = new uint[2];
                t[0] = ntoh((uint)BitConverter.ToInt32(v, 0));
                t[1] = ntoh((uint)BitConverter.ToInt32(v, 4));
                return t;
            }
            else if (m1 == 3)
            {
                uint[] t = new uint[2];
                t[0] = ntoh((uint)BitConverter.ToInt32(v, 4));
                t[1] = ntoh((uint)BitConverter.ToInt32(v, 0));
                return t;
            }

            // Any other mode returns null, and the caller's y_z[0] then throws a
            // NullReferenceException.
            return null;
        }

        /// <summary>
        /// Mirrors GetXY for output: 0 gives y then z, 1 reverses them, and 2 and 3 do the same
        /// with each word converted by hton; other modes return null.
        /// </summary>
        private static uint[] GetW(uint y, uint z, int m3)
        {
            if (m3 == 0)
            {
                uint[] t = new uint[2];
                t[0] = y;
                t[1] = z;
                return t;
            }
            else if (m3 == 1)
            {
                uint[] t = new uint[2];
                t[0] = z;
                t[1] = y;
                return t;
            }
            else if (m3 == 2)
            {
                uint[] t = new uint[2];
                t[0] = hton(y);
                t[1] = hton(z);
                return t;
            }
            else if (m3 == 3)
            {
                uint[] t = new uint[2];
                t[0] = hton(z);
                t[1] = hton(y);
                return t;
            }

            return null;
        }

        /// <summary>
        /// Same four modes for the key: 1 and 3 take the words from bytes 12–15 down to 0–3, and 2
        /// and 3 read each word as big-endian.
        /// </summary>
        private static uint[] GetABCD(byte[] k, int m2)
        {
            if (m2 == 0)
            {
                uint[] t = new uint[4];
                t[0] = (uint)BitConverter.ToInt32(k, 0);
                t[1] = (uint)BitConverter.ToInt32(k, 4);
                t[2] = (uint)BitConverter.ToInt32(k, 8);
                t[3] = (uint)BitConverter.ToInt32(k, 12);
                return t;
            }
            else if (m2 == 1)
            {
                uint[] t = new uint[4];
                t[0] = (uint)BitConverter.ToInt32(k, 12);
                t[1] = (uint)BitConverter.ToInt32(k, 8);
                t[2] = (uint)BitConverter.ToInt32(k, 4);
                t[3] = (uint)BitConverter.ToInt32(k, 0);
                return t;
            }
            else if (m2 == 2)
            {
                uint[] t = new uint[4];
                t[0] = ntoh((uint)BitConverter.ToInt32(k, 0));
                t[1] = ntoh((uint)BitConverter.ToInt32(k, 4));
                t[2] = ntoh((uint)BitConverter.ToInt32(k, 8));
                t[3] = ntoh((uint)BitConverter.ToInt32(k, 12));
                return t;
            }
            else if (m2 == 3)
            {
                uint[] t = new uint[4];
                t[0] = ntoh((uint)BitConverter.ToInt32(k, 12));
                t[1] = ntoh((uint)BitConverter.ToInt32(k, 8));
                t[2] = ntoh((uint)BitConverter.ToInt32(k, 4));
                t[3] = ntoh((uint)BitConverter.ToInt32(k, 0));
                return t;
            }

            return null;
        }

        // host to network
        private static uint hton(uint i)
        {
            // The casts to and from int only select IPAddress's signed overload; the 32 bits are
            // unchanged apart from the swap.
            return (uint)IPAddress.HostToNetworkOrder((int)i);
        }

        // network to host
        private static uint ntoh(uint i)
        {
            return (uint)IPAddress.NetworkToHostOrder((int)i);
        }
    }
}
