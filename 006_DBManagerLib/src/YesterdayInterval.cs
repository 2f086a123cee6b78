/*
 * Gives the day before the given time, from that day's midnight up to the given day's midnight.
 */
using System.Globalization;

namespace DBManagerLib
{
    public class YesterdayInterval : AbstractTimeIntervalCalculator, TimeIntervalCalculator
    {
        public override System.DateTime getStart(System.DateTime now)
        {
            now = now.Date;
            return now.AddDays(-1);
        }

        public override System.DateTime getEnd(System.DateTime now)
        {
            return now.Date;
        }

        public override string ToString()
        {
            // The label names yesterday's weekday because getStart subtracts a day, so a Monday
            // reference shows "Sun".
            var str = getStart(ReferenceTime).ToString("ddd", CultureInfo.InvariantCulture);
            return "Yesterday (" + str + ")";
        }
    }
}
