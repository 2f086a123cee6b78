/*
 * Calculates the previous full clock hour before a given time, for use as a time-interval
 * calculator.
 */
using System;

namespace DBManagerLib
{
    public class LastHourInterval : AbstractTimeIntervalCalculator, TimeIntervalCalculator
    {

        public override System.DateTime getStart(System.DateTime now)
        {
            var d = TimeSpan.FromHours(1);
            // Truncates to the hour and then steps back one hour, so 14:25 gives 13:00 to 14:00.
            now = new DateTime(now.Ticks / d.Ticks * d.Ticks);
            now = now.AddHours(-1);

            return now;
        }

        public override DateTime getEnd(DateTime time)
        {
            var tmp = getStart(time);
            tmp = tmp.AddHours(1);
            return tmp;
        }

        public override string ToString()
        {
            return "Last hour (" + String.Format("{0:t}", getStart(ReferenceTime)) + ")";
        }

    }
}
