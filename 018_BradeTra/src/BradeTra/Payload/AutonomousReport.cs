using System;
using System.Collections.Generic;

namespace BradeTra.Payload
{
    /// <summary>
    /// Payload Type: Receipt to Acknowledgement of Autonomous / On Site Location Information (LIM)
    /// Direction: Infrastructure to Subscriber Unit
    /// </summary>
    [ProtocolPacket(3)]
    public class AutonomousReport: IParser, ISerializer, ILocationReportProvider
    {
        /// <summary>
        /// Field and property share a name; inside unserialize a local shadows it.
        /// </summary>
        private uint unackedCount;
        private List<ILocationReport> locationReports;

        public uint UnackedCount
        {
            get { return unackedCount; }
            set { this.unackedCount = value; }
        }

        public List<ILocationReport> LocationReports
        {
            get { return locationReports; }
            private set { locationReports = value; }
        }

        public AutonomousReport()
        {
            this.UnackedCount = 0;
            this.LocationReports = new List<ILocationReport>();
        }


        /// <summary>
        /// Parses into a new instance and leaves this one unchanged. The offset is advanced past
        /// the data it reads.
        /// </summary>
        public object unserialize(byte[] bytes, uint offset, uint length)
        {
            uint messageOffset = offset;
            // From here on length is where the message ends in bytes, as offset is a position in
            // bytes.
            length += offset;
            AutonomousReport rep = new AutonomousReport();

            // unacked count (uintvar)
            uint unackedCount = 0;
            bool ret = SpriteParse.uintvar(ref unackedCount, bytes, length, ref offset);
            if (!ret)
            {
                throw new SpriteProtocolException("Unable to parse " + typeof(AutonomousReport).Name + " unacked count (uintvar)");
            }

            // set stuff
            rep.UnackedCount = unackedCount;
            
            // Location structs base on type
            while (offset < length)
            {
                uint reportOffset = offset;
                // Parsing is limited by the whole buffer length, not the message length; a null
                // report ends the list early with no error.
                LocationReport report = LocationReport.Parse(bytes, (uint)bytes.Length, ref offset);
                if (report == null)
                {
                    break;
                }
                rep.LocationReports.Add(new LocationReportWrapper(report));
            }

            return rep;
        }

        public byte[] serialize(object obj)
        {
            throw new NotSupportedException();
        }
    }
}
