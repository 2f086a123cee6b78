/*
 * Records which radio and sequence byte a tmsid belongs to, stamped with the local time at which
 * the link was created.
 */
using System;

namespace MototrboProtocols
{
    public class TMSIdToSeqLinker
    {
        public DateTime created;
        public UInt16 tmsid;
        public UInt32 radioid;
        public byte seqid;

        public TMSIdToSeqLinker(UInt16 tmsid, UInt32 radioid, byte seqid)
        {
            created = DateTime.Now;
            this.tmsid = tmsid;
            this.radioid = radioid;
            this.seqid = seqid;
        }
    }
}
