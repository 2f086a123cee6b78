/*
 * Gives the previous calendar year, from January 1 midnight up to the current year's January 1
 * midnight.
 */
using System;

namespace DBManagerLib
{
    public class LastYearInterval : AbstractTimeIntervalCalculator, TimeIntervalCalculator
    {

        public override System.DateTime getStart(System.DateTime time)
        {
            int year = time.Year;
            // Only the year is kept, so the result is midnight with Unspecified kind whatever the
            // input's kind.
            time = new DateTime(year, 1, 1);
            time = time.AddYears(-1);
            return time;
        }

        public override System.DateTime getEnd(System.DateTime time)
        {
            time = getStart(time);
            time = time.AddYears(1);
            return time;
        }

        public override string ToString()
        {
            return "Last year (" + getStart(ReferenceTime).Year + ")";
        }
    }
}
