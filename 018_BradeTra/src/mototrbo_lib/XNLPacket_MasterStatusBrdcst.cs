/*
 * Master status broadcast. The parsing constructor reads minor version, major version and master
 * logical id as big-endian 16-bit values at 12, 14 and 16, plus a one-byte flag at 18, while
 * GetBytes returns null.
 */
using System;
using System.Net;

namespace mototrbo_lib
{    
    class XNLPacket_MasterStatusBrdcst : XNLPacket
    {
        public Int16 MinorVers,MajorVers,MasterLogicalId;
        public byte DataMsgSent;

        public XNLPacket_MasterStatusBrdcst() 
        {
            XNL_Protocol_id = XNL_PROTOCOL_ID.XNL_PROTO_XNL_CTRL;
            XNL_Opcode = XNL_OPCODE.XNL_MASTER_STATUS_BRDCST;
            // 7 = three 16-bit fields plus one byte.
            XNL_PayloadLength = 7;             
        }

        public XNLPacket_MasterStatusBrdcst(byte[] s) : base(s)
        {
            MinorVers       = IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s,12));
            MajorVers       = IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s,14));
            MasterLogicalId = IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s,16));
            DataMsgSent     = s[18];
        }

        public override byte[] GetBytes()
        {
            return null;
        }

        public override string ToString()
        {
            string s = "XNL_MasterStatusBrdcst ::" +
                "  MinorVers="          + MinorVers +
                " MajorVers="           + MajorVers +
                " MasterLogicId="       + MasterLogicalId;
            // The XNL header line comes first, then this packet's own fields on a new line.
            s = base.ToString() + "\n" + s;
            return s;
        }


    }    
}
