/*
 * Gives the Sunday-based week before the one containing the given time, from its Sunday midnight
 * to the next Sunday midnight.
 */
namespace DBManagerLib
{
    public class LastWeekInterval : AbstractTimeIntervalCalculator, TimeIntervalCalculator
    {

        public override System.DateTime getStart(System.DateTime now)
        {
            // Stepping back seven days first lands inside last week before aligning to its Sunday.
            var start = DateTimeUtil.StartOfWeek(now.AddDays(-7), System.DayOfWeek.Sunday);
            return start;
        }

        public override System.DateTime getEnd(System.DateTime now)
        {
            var start = DateTimeUtil.EndOfWeek(now.AddDays(-7), System.DayOfWeek.Sunday);
            return start;
        }

        public override string ToString()
        {
            return "Last week";
        }
    }
}
