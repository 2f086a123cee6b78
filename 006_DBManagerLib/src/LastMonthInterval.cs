/*
 * Computes the previous calendar month, from midnight on its first day up to midnight on the
 * current month's first day.
 */
using System.Globalization;

namespace DBManagerLib
{
    public class LastMonthInterval : AbstractTimeIntervalCalculator, TimeIntervalCalculator
    {
        public override System.DateTime getStart(System.DateTime lastMonth)
        {
            // AddMonths clamps the day, so the 31st of March becomes the last day of February,
            // which is still inside the wanted month.
            lastMonth = lastMonth.AddMonths(-1);
            return DateTimeUtil.StartOfMonth(lastMonth).Date;
        }

        public override System.DateTime getEnd(System.DateTime now)
        {
            return DateTimeUtil.StartOfMonth(now).Date;
        }

        public override string ToString()
        {
            var str = getStart(ReferenceTime).ToString("MMM", CultureInfo.InvariantCulture);
            return "Last month (" + str +")";
        }
    }
}
