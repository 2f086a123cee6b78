using System;
using System.Collections.Generic;

namespace MototrboProtocols
{
    /// <summary>
    /// Marks the readers of one LRRP token value (float, uint, opaque, special).
    /// </summary>
    public interface ITokenData
    {
    }

    /// <summary>
    /// Token bytes of the LRRP position shapes read by SpecialTokenData, as LRRPTokenDef lists
    /// them for answers and reports. The last four are not supported by the reader.
    /// </summary>
    public enum MPTM_SPTK : byte
    {
        TOKEN_VALUE_LLU = 0x51,
        TOKEN_VALUE_LLUA = 0x54,
        TOKEN_VALUE_LLUAND = 0x55,
        TOKEN_VALUE_LL = 0x66,
        TOKEN_VALUE_LLA = 0x69,
        TOKEN_VALUE_LLAND = 0x6A,
        TOKEN_VALUE_ALTN = 0xF0,
        TOKEN_VALUE_ALTND = 0xF1,
        TOKEN_VALUE_LLD = 0xF2,
        TOKEN_VALUE_LLND = 0xF3,
    }

    /// <summary>
    /// Poll bookkeeping of one radio; shared by reference between the poll list and the lookup
    /// table.
    /// </summary>
    class RadioPollStruct
    {
        public uint radioId;
        public DateTime lastPolled = DateTime.MinValue;
        public DateTime lastReponseTime = DateTime.MinValue;
        public DateTime lastTriggeredLocationTime = DateTime.MinValue;
        public DateTime priorityExpiration = DateTime.MinValue;
        public LRRPReportDocumentBody locationReport = null;
    }

    /// <summary>
    /// Simulated radio driving round a circle of radius size metres about a centre at a steady
    /// speed; startPosition (0..1) is where on the circle it starts.
    /// </summary>
    class CircularRadioPath
    {
        const double MetersPerMile = 1609.344;
        const double MetersPerDegreeLat = 111320.0;

        readonly double centerLat;
        readonly double centerLng;
        readonly double size;
        readonly double speedMph;
        readonly double startPosition;
        readonly DateTime started = DateTime.UtcNow;

        public CircularRadioPath(double centerLat, double centerLng, double size, double speedMph, double startPosition)
        {
            this.centerLat = centerLat;
            this.centerLng = centerLng;
            this.size = size;
            this.speedMph = speedMph;
            this.startPosition = startPosition;
        }

        public LRRPReportDocumentBody GetLocation()
        {
            double lapSeconds = 2 * Math.PI * size / (speedMph * MetersPerMile / 3600.0);
            double lap = startPosition + DateTime.UtcNow.Subtract(started).TotalSeconds / lapSeconds;
            double angle = 2 * Math.PI * (lap - Math.Floor(lap));

            LRRPReportDocumentBody body = new LRRPReportDocumentBody();
            body.DateTime = DateTime.UtcNow;
            body.Lat = (float)(centerLat + size * Math.Sin(angle) / MetersPerDegreeLat);
            body.Long = (float)(centerLng + size * Math.Cos(angle) / (MetersPerDegreeLat * Math.Cos(centerLat * Math.PI / 180)));
            body.SpeedMph = (float)speedMph;
            body.ResultCode = LRRPReportResultCode.Success;
            return body;
        }
    }

    /// <summary>
    /// ARS frame: a 2-byte big-endian size that excludes itself, the header byte, then the
    /// extension headers, each with bit 7 set when another follows. Header bits: 7 Ctrl, 6 Pri,
    /// 5 Ext, 4 Ack, 0-3 PDU type (a query with Ctrl, Pri and Ack is 0xD4).
    /// </summary>
    public class ARSProtocolMessage
    {
        public UInt16 Size = 0;
        public ARSHeader Header = new ARSHeader();
        public List<byte> ExtHeaders = new List<byte>();

        public ARSProtocolMessage()
        {
        }

        public ARSProtocolMessage(byte[] buffer)
        {
            try
            {
                Size = (UInt16)((buffer[0] << 8) | buffer[1]);
                if (buffer.Length - 2 != Size)
                {
                    Size = 0;
                    return;
                }
                Header = new ARSHeader(buffer[2]);
                int pos = 3;
                bool more = Header.Ext;
                while (more)
                {
                    ExtHeaders.Add(buffer[pos]);
                    more = (buffer[pos] & 0x80) != 0;
                    pos++;
                }
            }
            catch
            {
                Size = 0;
            }
        }

        public byte[] GetBytes()
        {
            List<byte> bytes = new List<byte>();
            bytes.Add(Header.GetByte());
            bytes.AddRange(ExtHeaders);
            bytes.InsertRange(0, new byte[] { (byte)(bytes.Count / 256), (byte)(bytes.Count % 256) });
            return bytes.ToArray();
        }
    }

    public class ARSHeader
    {
        public byte PDU_Type = 0;
        public bool Ctrl = false;
        public bool Pri = false;
        public bool Ack = false;
        public bool Ext = false;

        public ARSHeader()
        {
        }

        public ARSHeader(byte b)
        {
            PDU_Type = (byte)(b & 0xf);
            Ctrl = (b & 0x80) != 0;
            Pri = (b & 0x40) != 0;
            Ext = (b & 0x20) != 0;
            Ack = (b & 0x10) != 0;
        }

        public byte GetByte()
        {
            byte b = (byte)(PDU_Type & 0xf);
            if (Ctrl) b |= 0x80;
            if (Pri) b |= 0x40;
            if (Ext) b |= 0x20;
            if (Ack) b |= 0x10;
            return b;
        }
    }
}
