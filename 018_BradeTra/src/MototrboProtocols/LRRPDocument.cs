/*
 * Parses a binary LRRP document. A variable-length token selects an LRRPDocumentDef, and a
 * variable-length length gives the size of the rest. When the definition says a data table is
 * present, that length-prefixed table is copied out. The remaining bytes become a request or
 * report body. The constructor throws on unknown tokens or when the stated lengths exceed the
 * bytes supplied.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MototrboProtocols
{
    public class LRRPDocument
    {
        public LRRPDocumentDef DocumentDef { get; set; }
        public byte[] DataTable { get; private set; }
        public LRRPDocumentBody DocumentBody { get; set; }
        uint documentLen = 0;

        public LRRPDocument()
        {

        }
        public LRRPDocument( byte[] data )
        {
            int idx;
            int offset = 0;
            // idx comes back as the number of bytes the field used, which is how offset advances
            // past each field.
            uint token = LRRPBinaryEncoding.ToUIntVar( data, offset, out idx );
            DocumentDef = LRRPDocumentDef.GetDocumentDef( ( byte ) token );
            if (DocumentDef == null)
                throw new Exception("LRRPDocument(): Could not create document. Token not found: " + token );

            offset += idx;
            documentLen = LRRPBinaryEncoding.ToUIntVar( data, offset, out idx );
            offset += idx;

            if (documentLen > data.Length - offset)
                throw new Exception("LRRPDocument(): Could not create document. Not enough data." );

            int dataTableLenIdx = 0;
            uint dataTableLen = 0;
            if (DocumentDef.DataTablePresent)
            {
                dataTableLen = LRRPBinaryEncoding.ToUIntVar(data, offset, out dataTableLenIdx);
                // The data table's own length field and its bytes must both fit inside
                // documentLen.
                if ((ulong)dataTableLenIdx + dataTableLen > documentLen)
                    throw new Exception("LRRPDocument(): Could not create document. Not enough data." );
                offset += dataTableLenIdx;

                DataTable = new byte[dataTableLen];
                Buffer.BlockCopy( data, offset, DataTable, 0, (int) dataTableLen );
                offset += (int)dataTableLen;
            }

            //remaining data can be used to populate docment body
            int payloadLength = (int)(documentLen - dataTableLenIdx - dataTableLen);
            // The body is whatever documentLen leaves after the data table. For the sample 05 08
            // 22 04 24 68 AC E0 51 62, token 5 has no table and documentLen is 8, so all eight
            // bytes after the length become the payload.
            byte[] payload = new byte[payloadLength];
            Buffer.BlockCopy( data, offset, payload, 0, payloadLength );

            // Only Request definitions get a request body; Report and Answer definitions are both
            // parsed as report bodies.
            if (DocumentDef.Type == LRRPDocumentType.Request)
                DocumentBody = new LRRPRequestDocumentBody(payload, DocumentDef.Type);
            else
                DocumentBody = new LRRPReportDocumentBody(payload, DocumentDef.Type);
        }

        static LRRPDocument()
        {
        }

        /// <summary>
        /// Parses a set of sample documents and passes if no constructor throws; the results are
        /// not examined.
        /// </summary>
        public static void Test()
        {
            LRRPDocument doc = new LRRPDocument( CreateByteArray( "05 08 22 04 24 68 AC E0 51 62" ) );
            doc = new LRRPDocument( CreateByteArray("07 1A 22 04 24 68 AC E0 34 1F 4D BC 77 80 51 11 8E CD 8D 11 8A D4 7B 00 63 6C 00 06" ) );
            doc = new LRRPDocument( CreateByteArray("07 0C 22 04 24 68 AC E0 39 05 03 51 53 55" ) );
            doc = new LRRPDocument( CreateByteArray("09 09 22 04 24 68 AC E0 34 31 3C" ) );
            doc = new LRRPDocument( CreateByteArray("0B 07 22 04 24 68 AC E0 38" ) );
            doc = new LRRPDocument( CreateByteArray("0D 0F 22 04 24 68 AC E0 66 11 8E CD 8D 11 8A D4 7B" ) );
            doc = new LRRPDocument( CreateByteArray("0F 06 22 04 24 68 AC E0" ) );
            doc = new LRRPDocument( CreateByteArray("11 07 22 04 24 68 AC E0 38" ) );
        }

        /// <summary>
        /// Turns single-space-separated hex pairs into bytes; a non-hex token makes Convert.ToByte
        /// throw.
        /// </summary>
        static byte[] CreateByteArray( string str )
        {
            List<byte> bytes = new List<byte>();
            string[] tokens = str.Split(' ');
            foreach( string token in tokens)
            {
                bytes.Add(Convert.ToByte(token, 16));
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// DocumentDef and DocumentBody must both be set. The byte-array constructor sets them, but
        /// the empty one does not.
        /// </summary>
        public override string ToString()
        {
            return DocumentDef.Msg + "-" + DocumentDef.Type + ": " + DocumentBody.ToString();
        }
    }
}
