/*
 * Gives the Sunday-based week containing the given time, from Sunday midnight to the following
 * Sunday midnight.
 */
namespace DBManagerLib
{
    public class ThisWeekInterval : AbstractTimeIntervalCalculator, TimeIntervalCalculator
    {

        public override System.DateTime getStart(System.DateTime now)
        {
            // A Sunday input returns its own midnight, since the day difference is zero.
            var start = DateTimeUtil.StartOfWeek(now, System.DayOfWeek.Sunday);
            return start;
        }

        public override System.DateTime getEnd(System.DateTime now)
        {
            return DateTimeUtil.EndOfWeek(now, System.DayOfWeek.Sunday);
        }

        public override string ToString()
        {
            return "This week";
        }
    }
}
