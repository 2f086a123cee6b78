/*
 * Serializes the outbound log-retrieval packet, tagged 0x04, as the report form's bytes followed
 * by the search form's bytes. The report form is built in the constructor and not exposed.
 * SearchForm lets a caller fill in search criteria before serialize is called. unserialize always
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using mototrbo_lib;
using BradeTra.Payload;

namespace BradeTra.Payload
{
    [ProtocolPacket(0x04)]
    public class LogRetrievalRequest : IParser, ISerializer
    {
        private ReportForm reportForm;

        private SearchForm searchForm;

        public LogRetrievalRequest()
        {
            reportForm = new ReportForm();
            searchForm = new SearchForm();
        }

        public SearchForm SearchForm
        {
            get
            {
                return searchForm;
            }
        }

        public object unserialize(byte[] bytes, uint offset, uint length)
        {
            throw new NotSupportedException();
        }

        public byte[] serialize(object obj)
        {
            List<byte> bytes = new List<byte>();

            LogRetrievalRequest packet = (LogRetrievalRequest)obj;

            bytes.AddRange(packet.reportForm.GetBytes());
            bytes.AddRange(packet.searchForm.GetBytes());

            return bytes.ToArray();
        }
    }
}
