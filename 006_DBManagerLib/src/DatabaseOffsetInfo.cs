using System;
using System.Linq;

namespace DBManagerLib
{
    /// <summary>
    /// This class represents information about a database offset.
    /// </summary>
    public class DatabaseOffsetInfo
    {
        /// <summary>
        /// The # records found by the offset retrieval. This should be >= QueryLimit.
        /// </summary>
        public int RecordsFound { get; private set; }
        /// <summary>
        /// The current MAX tiemstamp from the offset. This should be &lt; QueryEnd
        /// </summary>
        public string MaxTimestamp { get; private set; }
        /// <summary>
        /// The minimum timestamp present in the database. This will be compared against the QueryBegin time.
        /// </summary>
        public string MinTimestamp { get; private set; }

        /// <summary>
        /// Parses the TIMESTAMP in format yyyy-MM-dd HH:mm:ss from the SQL ROWSET into a C# DateTime.
        /// This ignores all miliseconds/microseconds by cutting off the fractional part before conversion.
        /// </summary>
        /// <param name="timestamp">The timestamp in SQL format</param>
        /// <returns>The DateTime from the ROWSET in UTC format or NULL if failed</returns>
        private DateTime? ParseTimesetamp(string timestamp)
        {
            // Cuts off a fractional part if present. With no '.', the whole string is used.
            // For example, "2020-01-02 03:04:05.123456" becomes "2020-01-02 03:04:05".
            int dot = timestamp.LastIndexOf('.');
            string dateOnly = dot < 0 ? timestamp : timestamp.Substring(0, dot);
            DateTime parsedDate;
            if (DateTime.TryParse(dateOnly, out parsedDate))
            {
                // TryParse gives a local or unspecified kind. The parsed time is relabelled as UTC
                // without any conversion.
                parsedDate = DateTime.SpecifyKind(parsedDate, DateTimeKind.Utc);
                return parsedDate;
            }
            return null;
        }

        /// <summary>
        /// Gets the .NET DateTime from our max timestamp.
        /// </summary>
        public DateTime? MaxTimestampUTC { get { return ParseTimesetamp(MaxTimestamp); } }
        /// <summary>
        /// Gets the .NET DateTime from our min timestamp.
        /// </summary>
        public DateTime? MinTimestampUTC { get { return ParseTimesetamp(MinTimestamp); } }
        /// <summary>
        /// Gets the grains in microseconds portion from the MaxTimestamp.
        /// </summary>
        public string MaxTimestampAppend
        {
            get
            {
                // Without a '.', left becomes 0 and the whole string is returned. For example,
                // "…05.123456" gives "123456".
                var left = this.MaxTimestamp.LastIndexOf('.') + 1;
                var length = this.MaxTimestamp.Length - left;
                var ret = this.MaxTimestamp.Substring(left, length);

                return ret;
            }
        }

        /// <summary>
        /// Gets the grains in microseconds portion from the MinTimestamp.
        /// </summary>
        public string MinTimestampAppend
        {
            get
            {
                var left = this.MinTimestamp.LastIndexOf('.') + 1;
                var length = this.MinTimestamp.Length - left;
                var ret = this.MinTimestamp.Substring(left, length);

                return ret;
            }
        }

        /// <summary>
        /// This is the constrictor for creating db offset information.
        /// </summary>
        /// <param name="recordsFound">Query limit from .NET program.</param>
        /// <param name="maxTimestamp">The maximum timestamp. Should always be less than query end.</param>
        /// <param name="minTimestamp">The minimum timestamp. Should be >= query begin.</param>
        public DatabaseOffsetInfo(int recordsFound, string maxTimestamp, string minTimestamp)
        {
            this.RecordsFound = recordsFound;
            this.MaxTimestamp = maxTimestamp;
            this.MinTimestamp = minTimestamp;
        }
    }
}
