/*
 * Parses a call-control broadcast from raw bytes. Call type and state sit at the base's offset,
 * followed by a remote address. For group calls, a byte count and group IDs of the address's size
 * come after that. Null or empty input leaves this class's fields at their defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace mototrbo_lib.XCMP
{
    public class XCMP_CallControlBrdcst : XNLPacket_XCMP
    {
        ////offset 14
        public XCMP_CALLCTRL_CALLTYPE CallType;
        ////offset 15
        public XCMP_CALLCTRL_CALLSTATE CallState;
      
        public RemoteAddressStruct remoteAddr = new RemoteAddressStruct();
        public byte GroupIdSize = 0;
        public UInt32[] GroupIds = new UInt32[0];

        public XCMP_CallControlBrdcst(byte[] s)
            : base(s)
        {
            if (s != null && s.Length > 0)
            {
                CallType = (XCMP_CALLCTRL_CALLTYPE)ByteHelper.ReadByte(s, offset);
                CallState = (XCMP_CALLCTRL_CALLSTATE)ByteHelper.ReadByte(s, offset + 1);

                remoteAddr.Parse(s, offset + 2);

                if (CallType == XCMP_CALLCTRL_CALLTYPE.GROUP_CALL || CallType == XCMP_CALLCTRL_CALLTYPE.GROUP_PHONE_CALL)
                {
                    // The group size byte sits after the whole address struct, and GetStructSize
                    // counts two bytes past the address. Without a byte there, GroupIds stays
                    // empty.
                    if (offset + 2 + remoteAddr.GetStructSize() < s.Length)
                    {
                        GroupIdSize = ByteHelper.ReadByte(s, offset + 2 + remoteAddr.GetStructSize());

                        List<UInt32> list = new List<UInt32>();
                        int pos = offset + 2 + remoteAddr.GetStructSize() + 1;

                        // A zero AddrSize skips the loop, which also avoids dividing by zero.
                        if (remoteAddr.AddrSize > 0)
                        {
                            // The count is capped by both the declared size and the bytes left.
                            // With AddrSize 3, GroupIdSize 6 and 10 bytes remaining, it is min(2,
                            // 3) = 2 IDs.
                            int count = Math.Min(GroupIdSize / remoteAddr.AddrSize, (s.Length - pos) / remoteAddr.AddrSize);

                            for (int i = 0; i < count; i++)
                            {
                                UInt32 id = remoteAddr.ParseAddressId(s, pos + i * remoteAddr.AddrSize, remoteAddr.AddrSize);
                                list.Add(id);
                            }
                        }
                        GroupIds = list.ToArray();
                    }
                }
            }
        }

        public override byte[] GetBytes()
        {
            return null;
        }

        public override string ToString()
        {
            string tmp = this.CallType + ", " + this.CallState + ", " + this.remoteAddr.Addr;
            if (GroupIds != null)
            {
                for (int i = 0; i < GroupIds.Length; i++)
                {
                    tmp += ", " + GroupIds[i];
                }
            }
            return tmp;
        }
    }
}
