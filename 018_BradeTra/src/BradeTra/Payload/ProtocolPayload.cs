using System;
using System.Collections.Generic;
using System.Linq;

namespace BradeTra.Payload
{
    /// <summary>
    /// This class implements the contents of a communication protocol log retrieval
    /// report packet.  This packet is sent after a protocol packet query in order to retrieve
    /// the stored log records.
    /// </summary>
    [ProtocolPacket(5)]
    public partial class LogRetrievalReport : ISerializer, IParser, ILocationReportProvider
    {
        private uint returnedCount;
        private uint unreturnedCount;
        private uint nextLogId;

        /// <summary>
        /// Instantiates an instance of the Log Retrieval Report.
        /// </summary>
        public LogRetrievalReport()
        {
            this.returnedCount = 0;
            this.unreturnedCount = 0;
            this.RetrievalFlags = 0;
            this.nextLogId = 0;
            this.LocationReports = new List<ILocationReport>();
        }

        public List<ILocationReport> LocationReports { get; private set; }

        /// <summary>
        /// Flags that indicate how the retrieval should be done.
        /// </summary>
        public byte RetrievalFlags { get; set; }

        /// <summary>
        /// If there are more logs to be retrieved, this is the ID of the first
        /// log that has not been returned.
        /// </summary>
        public uint NextLogID { get { return this.nextLogId; } }
        /// <summary>
        /// The number of reported returned in this packet.  This should be the same
        /// as the size of the Records collection.
        /// </summary>
        public uint ReturnedCount { get { return this.returnedCount; } }
        /// <summary>
        /// The number of reports that could be returned to satisfy the query criteria
        /// but were not.
        /// </summary>
        public uint UnreturnedCount { get { return this.unreturnedCount; } }
        /// <summary>
        /// Whether or not the unreturned count is a valid number.
        /// </summary>
        public bool UnreturnedCountValid 
        { 
            get
            {
                // Only bit 0 of RetrievalFlags carries this flag. The setter changes that bit and
                // leaves the others as they are.
                return (this.RetrievalFlags & 0x01) != 0;
            }
            set
            {
                if (value)
                    this.RetrievalFlags |= 0x01;
                else
                    this.RetrievalFlags &= unchecked((byte)~0x01);
            }
        }

        /// <summary>
        /// This returns a new instance and leaves this one unchanged. The length argument is not
        /// used: every read is bounded by bytes.Length, so the buffer must end where the report
        /// ends.
        /// </summary>
        public object unserialize(byte[] bytes, uint offset, uint length)
        {
            // create instance of class
            LogRetrievalReport ing = new LogRetrievalReport();

            // read retrieval flags from buffer
            ing.RetrievalFlags = bytes[offset];
            offset++;

            // read returnedCount from buffer
            ing.returnedCount = 0;
            // offset is passed by ref, so each field is read where the previous one ended. A false
            // return stops parsing with an exception that names the field.
            if (!SpriteParse.uintvar(ref ing.returnedCount, bytes, (uint)bytes.Length, ref offset))
                throw new SpriteProtocolException("Failed to unserialize " + typeof(LogRetrievalReport).Name + ", failed on Returned Count");

            // read unreturnedCount from buffer
            if (!SpriteParse.uintvar(ref ing.unreturnedCount, bytes, (uint)bytes.Length, ref offset))
                throw new SpriteProtocolException("Failed to unserialize " + typeof(LogRetrievalReport).Name + ", failed on Unreturned Count");

            // read nextLogId from buffer
            if (!SpriteParse.uintvar(ref ing.nextLogId, bytes, (uint)bytes.Length, ref offset))
                throw new SpriteProtocolException("Failed to unserialize " + typeof(LogRetrievalReport).Name + ", failed on Next Log Id");

            // Any remaining bytes are parsed as location reports. A null result stops the loop and
            // keeps the reports already read. ReturnedCount is not compared with the number of
            // reports parsed.
            while ((long)offset < bytes.Length)
            {
                LocationReport lrp = LocationReport.Parse(bytes, (uint)bytes.Length, ref offset);
                if (lrp == null) { break; }
                ing.LocationReports.Add( new LocationReportWrapper(lrp));
            }

            // return newly unserialized value
            return ing;
        }
    }

    [ProtocolPacket(10)]
    public partial class ConfigurationGet : ISerializer, IParser
    {
        public ConfigurationGet()
        {
            this.ParameterIDs = new List<ParamID>();
        }

        public List<ParamID> ParameterIDs { get; private set; }

        /// <summary>
        /// This serializes the obj argument, not this instance. Each parameter is written as its
        /// primary id followed by its secondary id. An empty list yields an empty array.
        /// </summary>
        public byte[] serialize(object obj)
        {
            ConfigurationGet cg = (ConfigurationGet)obj;

            List<byte> buf = new List<byte>();
            foreach (ParamID pID in cg.ParameterIDs)
            {
                buf.AddRange(UIntVar.Serialize(pID.PrimaryID));
                buf.AddRange(UIntVar.Serialize(pID.SecondaryID));
            }

        return buf.ToArray();
        }

       
    }
}
