/*
 * Gives the calendar month containing the given time, from midnight of its first day to midnight
 * of the next month's first day.
 */
using System.Globalization;

namespace DBManagerLib
{
    public class ThisMonthInterval : AbstractTimeIntervalCalculator, TimeIntervalCalculator
    {
        public override System.DateTime getStart(System.DateTime now)
        {
            var m = now.Month;
            var y = now.Year;

            return new System.DateTime(y, m, 1);
        }

        public override System.DateTime getEnd(System.DateTime now)
        {
            now = getStart(now);
            return now.AddMonths(1);
        }

        public override string ToString()
        {
            // The invariant culture keeps the abbreviated month name in English, such as "Mar".
            var str = getStart(ReferenceTime).ToString("MMM", CultureInfo.InvariantCulture);
            return "This month (" + str + ")";
        }
    }
}
