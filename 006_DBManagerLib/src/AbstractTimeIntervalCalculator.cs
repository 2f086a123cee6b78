using System;

namespace DBManagerLib
{
    public abstract class AbstractTimeIntervalCalculator
    {
        public AbstractTimeIntervalCalculator()
        {
            // Until GetTimeInterval is called, ToString labels are based on the construction time.
            ReferenceTime = DateTime.Now;
        }

        /**
         * the reference time for this interval calculator. Typically
         * a time is created at application initialization, and calculator
         * types that rely on the current time reference this time stamp.
         */
        protected DateTime ReferenceTime { get; private set; }

        public TimeInterval GetTimeInterval(DateTime referenceTime)
        {
            // Stored before computing, so later ToString labels describe the same period as the
            // interval returned here.
            ReferenceTime = referenceTime;
            return new SimpleTimeInterval(getStart(referenceTime), getEnd(referenceTime));
        }
        public abstract DateTime getStart(DateTime time);
        public abstract DateTime getEnd(DateTime time);
    }
}
