/*
 * Gives the current clock hour, from the time truncated to the hour up to one hour later.
 */
using System;

namespace DBManagerLib
{
    public class ThisHourInterval : AbstractTimeIntervalCalculator, TimeIntervalCalculator
    {
        public override System.DateTime getStart(System.DateTime now)
        {
            return DateTimeUtil.RoundToHour(now);
        }

        public override System.DateTime getEnd(System.DateTime time)
        {
            return getStart(time).AddHours(1);
        }

        public override string ToString()
        {
            // The label shows the hour's start in the current culture's short time format.
            return "This hour (" + String.Format("{0:t}", getStart(ReferenceTime)) +")";
        }
    }
}
