/*
 * Gives the calendar year containing the given time, from January 1 midnight to the next January 1
 * midnight.
 */
namespace DBManagerLib
{
    public class ThisYearInterval : AbstractTimeIntervalCalculator, TimeIntervalCalculator
    {

        public override System.DateTime getStart(System.DateTime now)
        {
            var y = now.Year;
            return new System.DateTime(y, 1, 1, 0, 0, 0);
        }

        public override System.DateTime getEnd(System.DateTime start)
        {
            // Re-deriving the start first means any time within the year yields the same end.
            start = getStart(start);
            return start.AddYears(1);
        }

        public override string ToString()
        {
            return "This year (" + getStart(ReferenceTime).Year + ")";
        }
    }
}
