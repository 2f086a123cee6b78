/*
 * Holds an XNL control packet that carries the device system map. Each entry is 5 bytes: a
 * big-endian logical id, a big-endian XNL address and an auth index byte.
 */
using System;
using System.Collections;
using System.Net;

namespace mototrbo_lib
{
    class XNLPacket_DeviceSysmapBrdcst:XNLPacket
    {
        public UInt16 SysmapArrayLength;
        public ArrayList SysmapArray = new ArrayList();
        /// <summary>
        /// Builds an outgoing broadcast with an empty payload.
        /// </summary>
        public XNLPacket_DeviceSysmapBrdcst()
        {
            XNL_Protocol_id = XNL_PROTOCOL_ID.XNL_PROTO_XNL_CTRL;
            XNL_Opcode = XNL_OPCODE.XNL_DEVICE_SYSMAP_BRDCST;
            XNL_PayloadLength = 0;

        }
        public XNLPacket_DeviceSysmapBrdcst(byte[] s):base(s)
        {
            //get array length
            SysmapArrayLength = (UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s, 12));
            SysmapArray.Clear();
            // Stops when an entry would overrun the buffer. For example, with a count of 3 and 27
            // bytes, entry 2 would need 29 bytes, so only 2 entries are kept and SysmapArrayLength
            // can exceed SysmapArray.Count.
            for (int i = 0; i < SysmapArrayLength && 14 + i * 5 + 5 <= s.Length; ++i)
            {
                XNL_Sysmap xsm;
                xsm = new XNL_Sysmap();


                xsm.LogicalId = (UInt16)(IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s, 14 + i * 5)));
                xsm.XNLAddr = (UInt16)(IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s, 14 + i * 5 +2 )));
                xsm.AuthIdx = s[14 + i * 5 + 2 +2 ];                
                SysmapArray.Add(xsm);
            }
 
        }
        public override byte[] GetBytes()
        {
            return null;
        }
        /// <summary>
        /// Reports the number of entries actually parsed, not SysmapArrayLength.
        /// </summary>
        public override string ToString()
        {
            string p1 = "XNL_DeviceSysmapBrdcst ::  " +
                        "Count=" + SysmapArray.Count ;
            return base.ToString() + "\n" + p1;
        }
    }
}
