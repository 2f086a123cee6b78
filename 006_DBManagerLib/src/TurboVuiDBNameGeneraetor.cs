/*
 * Builds a per-day database file name from a version number, a date and an extension, so each
 * calendar day maps to its own file.
 */
using System;

namespace DBManagerLib
{
    /// <summary>
    /// Generates database name strings for the system.
    /// </summary>
    public class TurboVuiDBNameGeneraetor : IDBFileNameGenerator
    {
        const string baseName = "TurboVui";
        readonly int version;
        readonly string extension;

        public TurboVuiDBNameGeneraetor(int version, string extension)
        {
            this.version = version;
            this.extension = extension;
        }

        private string DBName
        {
            get
            {
                return "TurboVuiv" + version;
            }
        }

        public string GetDBNameFor(DateTime time)
        {
            // Make the database name dependent on the yearday.
            // Get year as 20XX
            string year = String.Format("{0:yyyy}", time);
            string monthName = String.Format("{0:MM}", time) + String.Format("{0:MMM}", time);
            string dayName = String.Format("{0:dd}", time);
            string result;
            // The name is built as "TurboVuiv", then the version, then "_d" and the two-digit day,
            // "m" and the two-digit month, and "y" and the four-digit year. For version 3 and
            // extension "db" the result has the form TurboVuiv3_dDDmMMyYYYY.db.
            result = DBName + "_d" + dayName + "m" + String.Format("{0:MM}", time) + "y" + year;
            result = result + "." + extension;
            return result;
        }
    }
}
