/*
 * Pair of start and end times, set once in the constructor through private setters.
 */
using System;

namespace DBManagerLib
{
    public class SimpleTimeInterval : TimeInterval
    {
        /// <summary>
        /// Stores the bounds as given; no ordering between start and end is enforced.
        /// </summary>
        public SimpleTimeInterval(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start
        {
            get;
            private set;
        }

        public DateTime End
        {
            get;
            private set;
        }
    }
}
