/*
 * A calculator whose overrides return the given time for both bounds, so GetTimeInterval yields a
 * zero-length interval; ToString shows the constructor's message.
 */
using System;

namespace DBManagerLib
{
    public class NullInterval : AbstractTimeIntervalCalculator
    {
        private string msg;
        public NullInterval(string msg)
        {
            this.msg = msg;
        }

        /// <summary>
        /// These parameterless overloads read the clock on each call, so a start and an end taken
        /// separately can differ.
        /// </summary>
        public virtual DateTime getStart()
        {
            return DateTime.Now;
        }

        public virtual DateTime getEnd()
        {
            return DateTime.Now;
        }

        public override string ToString()
        {
            return this.msg;
        }

        public override System.DateTime getStart(System.DateTime time)
        {
            return time;
        }

        public override System.DateTime getEnd(System.DateTime time)
        {
            return time;
        }
    }
}
