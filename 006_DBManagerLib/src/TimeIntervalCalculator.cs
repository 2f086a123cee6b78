/*
 * Derives a time interval from a reference time.
 */
using System;

namespace DBManagerLib
{
    public interface TimeIntervalCalculator
    {
        TimeInterval GetTimeInterval(DateTime referenceTime);
    }
}
