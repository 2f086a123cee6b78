/*
 * Exports history events as CSV rows, one per wrapper, under a fixed 16-column header. WriteHeader
 * writes the column names and WriteData writes each event's values in the same order, flushing
 * after every line, so the header is written first when it should be the first row. WriteData
 * fills a common set of fields from any event, then adds GPS position and speed, geofence name,
 * corner and duration, or message text depending on the event's runtime type. FormatNotesFor joins
 * the wrapper's notes into the last column.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TurboVUi;
using DBManagerLib;

namespace DatabaseViewer
{
    public class HistoryEventCSVWriter : IExportWriter
    {
        /// <summary>
        /// Header names. Their order must match the argument order passed to ToCSVString in
        /// WriteData, because columns are matched by position only.
        /// </summary>
        private readonly string[] strCols;
        private CSVConverter csvConvert;
        /// <summary>
        /// Used by ModelRepresentationToString to look up the PresentationModel for an object's
        /// runtime type.
        /// </summary>
        private TypeModelMap typeMap;
        public HistoryEventCSVWriter(TypeModelMap map)
        {
            csvConvert = new CSVConverter();
            typeMap = map;
            this.strCols = new string[]{"Radio Type", "Username", "ID", "Gateway", "Zone", "Channel", "Zn / Ch", "Date", "Time", "Fence Name", "Fence Condition Met For", "MPH", "Latitude", "Longitude", "Text", "Notes"};
        }
   
        public string Extension
        {
            // Returned without a leading dot.
            get { return "csv"; }
        }

        public void WriteData(TextWriter stream, IEnumerable<HistoryEventWrapper> objs)
        {
            foreach (HistoryEventWrapper obj in objs)
            {
                // Necessary values for all objects
                HistoryEventV2 histEvent = obj.HistoryEvent;
                // A wrapper with no history event produces a row of empty fields apart from the
                // notes column.
                string radioType = (histEvent == null) ? "" : PresentationModel.GetAltTextFor(histEvent.user);
                string username = (histEvent == null) ? "" : histEvent.user.name;
                string userid = (histEvent == null) ? "" : histEvent.user.id + "";
                string mph = "";
                DateTime renderDate = (histEvent == null) ? DateTime.MinValue : histEvent.timestamp;
                // The timestamp is converted to local time, then written as the current culture's
                // short date and long time strings.
                string rdate = (histEvent == null) ? "" : renderDate.ToLocalTime().ToShortDateString();
                string rtime = (histEvent == null) ? "" : renderDate.ToLocalTime().ToLongTimeString();
                string gatewayName = (histEvent == null) ? "" : histEvent.gatewayName;
                string zoneName = (histEvent == null) ? "" : histEvent.zoneName;
                string channName = (histEvent == null) ? "" : histEvent.channelName;
                // Zone and channel numbers are joined and wrapped in single quotes, so zone 3 and
                // channel 5 become '3 / 5' with the quotes kept in the cell.
                string zn_ch = (histEvent == null)?"":"'" + histEvent.zone + " / " + histEvent.chan + "'";
                string lat = "";
                string lon = "";
                string text = "";
                string fenceName = "";
                string fenceTimespan = "";

                String notesString = FormatNotesFor(obj.Notes);

                // Do special check to see if GPS
                if (histEvent != null)
                {
                    // Only the first matching type adds extra fields. Other event types leave the
                    // latitude, longitude, speed, fence and text columns empty.
                    if (histEvent is GPSHistoryEventV2)
                    {
                        GPSHistoryEventV2 gpsObj = (GPSHistoryEventV2)histEvent;
                        lat = Shared.GPSFormatter.FormatGPSValue(gpsObj.lat);
                        lon = Shared.GPSFormatter.FormatGPSValue(gpsObj.lon);
                        mph = gpsObj.speed + "";
                    }
                    else if(histEvent is GeoFenceConditionHistoryEvent)
                    {
                        GeoFenceConditionHistoryEvent geoObj = (GeoFenceConditionHistoryEvent)histEvent;
                        fenceName = geoObj.Name;
                        // A geofence row uses the region's Lat1/Lng1 corner as its position.
                        lat = Shared.GPSFormatter.FormatGPSValue(geoObj.Region.Lat1);
                        lon = Shared.GPSFormatter.FormatGPSValue(geoObj.Region.Lng1);
                        fenceTimespan = Shared.TimeSpanFormat.ToLongString(geoObj.CondionMetFor);
                    }
                    else if (histEvent is TextHistoryEventV2)
                    {
                        TextHistoryEventV2 textObj = (TextHistoryEventV2)histEvent;
                        text = textObj.text;
                    }

                }
                String csvLine = csvConvert.ToCSVString(radioType, username, userid, gatewayName, zoneName, channName, zn_ch, rdate, rtime, fenceName, fenceTimespan, mph, lat, lon, text, notesString);
                stream.WriteLine(csvLine);
                // Flushing after each row pushes it to the underlying stream before the next
                // wrapper is read.
                stream.Flush();
            }
        }

        /// <summary>
        /// Concatenates note values, appending '|' to any value that lacks one so every note ends
        /// with the separator. For example, notes 'a' and 'b|' give 'a|b|'. Null or empty input
        /// gives an empty string.
        /// </summary>
        private string FormatNotesFor(IEnumerable<Note> notes)
        {
            if (notes == null) return "";
            string result = "";
            foreach (Note note in notes)
            {
                string noteStr = note.Value;

                // We need to put this in explicitly because it might not be there.
                if (!noteStr.EndsWith("|"))
                    noteStr += "|";
                result += noteStr;
            }
            return result;
        }

        /// <summary>
        /// Joins the ToString of every sprite the object's PresentationModel renders, separated by
        /// single spaces, then trims the trailing space. Sprites A and B give 'A B'; an object with
        /// no sprites gives an empty string.
        /// </summary>
        private string ModelRepresentationToString(Object obj)
        {
            Type objType = obj.GetType();
            PresentationModel model = typeMap.GetModel(objType);
            String result = "";
            foreach (ISprite sprite in model.GetRenderInformation(obj))
            {
                result += sprite.ToString() + " ";
            }
            if (result.Length > 0)
            {
                result = result.Substring(0, result.Length - 1);
            }
            return result;
        }

        /// <summary>
        /// Writes the column names in strCols as one CSV line and flushes it.
        /// </summary>
        public void WriteHeader(TextWriter stream)
        {
            String line = csvConvert.ToCSVString(strCols);
            stream.WriteLine(line);
            stream.Flush();
        }
    }
}
