/*
 * Parses an indicator update broadcast: byte 14 holds the record count, byte 15 the record size
 * and byte 16 r1. Records start at byte 17.
 */
using System;
using System.Collections;
using System.Net;

namespace mototrbo_lib.XCMP
{
    public class XCMP_IndicatorUpdateBrdcst:XNLPacket_XCMP
    {
        public byte NumInd;
        public byte IndStructSize;
        public byte r1;
        public ArrayList IndData = new ArrayList();
        public XCMP_IndicatorUpdateBrdcst(byte[] s):base(s)
        {
            NumInd = ByteHelper.ReadByte(s, 14);
            IndStructSize = ByteHelper.ReadByte(s, 15);
            r1 = ByteHelper.ReadByte(s, 16);
            // Each record takes IndStructSize bytes, and only its first 3 are read. Parsing stops
            // early if a record would run past the buffer. For example, with a record size of 4,
            // record 2 starts at 25 and needs at least 28 bytes.
            for (int i = 0; i < NumInd && 17 + i * IndStructSize + 3 <= s.Length; ++i)
            {
                IndDataStruct ids = new IndDataStruct();
                short sid = BitConverter.ToInt16(s, 17 + i * IndStructSize);
                ids.IndicatorId = (INDICATOR_ID)(ushort)(IPAddress.NetworkToHostOrder(sid));
                ids.IndicatorState = ByteHelper.ReadByte(s, 17 + i * IndStructSize + 2);
                IndData.Add(ids);
            }
        }

        public override byte[] GetBytes()
        {
            return null;
        }
    }
}
