/*
 * Gives the day containing the given time, from its midnight to the next midnight, labeled with
 * the abbreviated weekday name.
 */
using System.Globalization;
using System;

namespace DBManagerLib
{
    public class TodayInterval : AbstractTimeIntervalCalculator, TimeIntervalCalculator
    {
        public override System.DateTime getStart(System.DateTime time)
        {
            time = time.Date;
            return time;
        }

        public override System.DateTime getEnd(System.DateTime time)
        {
            time = time.Date;
            time = time.AddDays(1);
            return time;
        }

        public override string ToString()
        {
            // With the invariant culture, the weekday label is always English, such as "Mon".
            var str = getStart(ReferenceTime).ToString("ddd", CultureInfo.InvariantCulture);
            return "Today (" + str + ")";
        }
    }
}
