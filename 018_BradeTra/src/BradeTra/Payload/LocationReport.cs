using System;
using System.Collections.Generic;

namespace BradeTra.Payload
{
    /// <summary>
    /// One logged location record: the log sequence id (uintvar), a field mask (bitmaskvar, bit n
    /// for ReportFields n), then each field present in ascending field order:
    /// LatLon U32 + U32 (sprite units), GPSFixTime datetime, HorizontalSpeed ufloatvar (m/s),
    /// Bearing uintvar, Altitude sfloatvar, ConfidenceLevel U8, HorizontalAccuracy and
    /// VerticalAccuracy ufloatvar, VerticalSpeed sfloatvar, Odometer_UInt uintvar, Odometer_2Bytes
    /// U16, RunTime uintvar, VIOCurrent_Changed U16 current + U16 changed, EventTime datetime,
    /// AverageSpeed ufloatvar, WaypointID uintvar, Firmware_Config_ConfigUpdate_Version three
    /// uintvars, RSSI U8.
    /// </summary>
    public class LocationReport
    {
        public uint LogSeqId;
        public bool GpsDataGood;
        public DateTime FixTime;
        public double Latitude;
        public double Longitude;
        public bool HasHorizontalSpeed;
        public double HorizontalSpeed;
        public bool HasChangedTelemetry;
        public ushort VioChanged;
        public bool HasCurrentTelemetry;
        public ushort VioCurrent;

        const int HighestField = (int)ReportFields.RSSI;

        /// <summary>
        /// Returns null, with offset unchanged, when the record is cut short or names a field
        /// beyond RSSI.
        /// </summary>
        public static LocationReport Parse(byte[] bytes, uint maxLen, ref uint offset)
        {
            uint ix = offset;
            LocationReport r = new LocationReport();
            uint mask = 0;
            if (!SpriteParse.uintvar(ref r.LogSeqId, bytes, maxLen, ref ix)) return null;
            if (!SpriteParse.bitmaskvar(ref mask, bytes, maxLen, ref ix)) return null;
            if ((mask >> (HighestField + 1)) != 0) return null;

            bool hasLatLon = false, hasFixTime = false;
            uint u = 0;
            ushort u16 = 0;
            byte u8 = 0;
            double d = 0;
            DateTime t;
            for (int field = 0; field <= HighestField; field++)
            {
                if ((mask & (1u << field)) == 0) continue;
                bool ok;
                switch ((ReportFields)field)
                {
                    case ReportFields.LatLon:
                        uint lat = 0, lon = 0;
                        ok = SpriteParse.U32(ref lat, bytes, maxLen, ref ix) && SpriteParse.U32(ref lon, bytes, maxLen, ref ix);
                        r.Latitude = SpriteConversions.Lat_Spr_2_Dbl(lat);
                        r.Longitude = SpriteConversions.Lon_Spr_2_Dbl(lon);
                        hasLatLon = ok;
                        break;
                    case ReportFields.GPSFixTime:
                        ok = SpriteParse.datetime(out r.FixTime, bytes, maxLen, ref ix);
                        hasFixTime = ok;
                        break;
                    case ReportFields.HorizontalSpeed:
                        ok = SpriteParse.ufloatvar(ref r.HorizontalSpeed, bytes, maxLen, ref ix);
                        r.HasHorizontalSpeed = ok;
                        break;
                    case ReportFields.Altitude:
                    case ReportFields.VerticalSpeed:
                        ok = SpriteParse.sfloatvar(ref d, bytes, maxLen, ref ix);
                        break;
                    case ReportFields.HorizontalAccuracy:
                    case ReportFields.VerticalAccuracy:
                    case ReportFields.AverageSpeed:
                        ok = SpriteParse.ufloatvar(ref d, bytes, maxLen, ref ix);
                        break;
                    case ReportFields.ConfidenceLevel:
                    case ReportFields.RSSI:
                        ok = SpriteParse.U8(ref u8, bytes, maxLen, ref ix);
                        break;
                    case ReportFields.Odometer_2Bytes:
                        ok = SpriteParse.U16(ref u16, bytes, maxLen, ref ix);
                        break;
                    case ReportFields.VIOCurrent_Changed:
                        ok = SpriteParse.U16(ref r.VioCurrent, bytes, maxLen, ref ix) && SpriteParse.U16(ref r.VioChanged, bytes, maxLen, ref ix);
                        r.HasCurrentTelemetry = r.HasChangedTelemetry = ok;
                        break;
                    case ReportFields.EventTime:
                        ok = SpriteParse.datetime(out t, bytes, maxLen, ref ix);
                        break;
                    case ReportFields.Firmware_Config_ConfigUpdate_Version:
                        ok = SpriteParse.uintvar(ref u, bytes, maxLen, ref ix) && SpriteParse.uintvar(ref u, bytes, maxLen, ref ix)
                            && SpriteParse.uintvar(ref u, bytes, maxLen, ref ix);
                        break;
                    default:
                        // Bearing, Odometer_UInt, RunTime, WaypointID.
                        ok = SpriteParse.uintvar(ref u, bytes, maxLen, ref ix);
                        break;
                }
                if (!ok) return null;
            }

            r.GpsDataGood = hasLatLon && hasFixTime;
            offset = ix;
            return r;
        }
    }

    /// <summary>
    /// The fields a log retrieval asks to have reported, sent as a field mask (bitmaskvar, bit n
    /// for ReportFields n); an empty form is a single zero byte.
    /// </summary>
    public class ReportForm
    {
        private readonly List<ReportFields> fields = new List<ReportFields>();

        public ReportForm()
        {
        }

        public byte[] GetBytes()
        {
            uint mask = 0;
            foreach (ReportFields field in fields)
                mask |= 1u << (int)field;
            List<byte> bytes = new List<byte>();
            do
            {
                byte c = (byte)(mask & 0x7F);
                mask >>= 7;
                bytes.Add(mask != 0 ? (byte)(c | 0x80) : c);
            } while (mask != 0);
            return bytes.ToArray();
        }
    }

    public partial class LogRetrievalReport
    {
        /// <summary>
        /// Reports only come from the units; they are never sent from here.
        /// </summary>
        public byte[] serialize(object obj)
        {
            throw new NotSupportedException();
        }
    }

    public partial class ConfigurationGet
    {
        /// <summary>
        /// The parameter ids, each a primary and a secondary uintvar, up to offset + length.
        /// </summary>
        public object unserialize(byte[] bytes, uint offset, uint length)
        {
            ConfigurationGet cg = new ConfigurationGet();
            uint end = offset + length;
            while (offset < end)
            {
                ParamID id = ParamID.Parse(bytes, offset, end);
                cg.ParameterIDs.Add(id);
                offset += id.TotalBytes;
            }
            return cg;
        }
    }
}
