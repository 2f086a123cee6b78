/*
 * A span of time given by its start and end.
 */
using System;

namespace DBManagerLib
{
    public interface TimeInterval
    {
        DateTime Start { get; }
        DateTime End { get;}
    }
}
