/*
 * Formats a TimeSpan as compact day, hour, minute and second text. The long form keeps every unit
 * down to seconds, and the short form shows at most the two largest units. TimeSpanFormat exposes
 * both as static methods over one shared instance, which holds no state.
 */
using System;

namespace Shared
{
    public class TimeSpanInstanceFormat {
    /// <summary>
    /// The components are whole parts of the span, so Math.Round leaves them unchanged. For
    /// example, 3725 seconds gives "1h 2m 5s" and 90061 seconds gives "1d 1h 1m 1s".
    /// </summary>
    public string ToLongString(TimeSpan time) {
        if (time.TotalSeconds < 60) {
            return Math.Round((double)time.Seconds).ToString() + "s";
        }
        if (time.TotalMinutes < 60) {
            return Math.Round((double)time.Minutes).ToString() + "m " + Math.Round((double)time.Seconds).ToString() + "s";
        }
        if (time.TotalHours < 24) {
            return Math.Round((double)time.Hours).ToString() + "h " + Math.Round((double)time.Minutes).ToString() + "m " + Math.Round((double)time.Seconds).ToString() + "s";
        }

        return Math.Round((double)time.Days).ToString() + "d " + Math.Round((double)time.Hours).ToString() + "h " + Math.Round((double)time.Minutes).ToString() + "m " + Math.Round((double)time.Seconds).ToString() + "s";
    }

    /// <summary>
    /// Drops the smaller units, e.g. 90 seconds gives "1m" and 3725 seconds gives "1h 2m".
    /// </summary>
    public string ToShortString(TimeSpan time) {
        if (time.TotalSeconds < 60) {
            return Math.Round((double)time.Seconds).ToString() + "s";
        }
        if (time.TotalMinutes < 60) {
            return Math.Round((double)time.Minutes).ToString() + "m";
        }
        if (time.TotalHours < 24) {
            return Math.Round((double)time.Hours).ToString() + "h " + Math.Round((double)time.Minutes).ToString() + "m";
        }

        return Math.Round((double)time.Days).ToString() + "d " + Math.Round((double)time.Hours).ToString() + "h";
    }
}

public class TimeSpanFormat {
    static readonly TimeSpanInstanceFormat format = new TimeSpanInstanceFormat();

    public static string ToLongString(TimeSpan time) {
        return format.ToLongString(time);
    }
    public static string ToShortString(TimeSpan time) {
        return format.ToShortString(time);
    }
}
}
