/*
 * Static helpers that align a DateTime to the start or end of its hour, day, week or month; the
 * end helpers build on the start helpers.
 */
using System;
using System.Linq;

namespace DBManagerLib
{
    public static class DateTimeUtil
    {
        public static DateTime StartOfWeek(DateTime dt, DayOfWeek startOfWeek)
        {
            // Negative differences wrap by 7. For example, Sunday with a Monday start gives -1,
            // which becomes 6 days back.
            int diff = dt.DayOfWeek - startOfWeek;
            if (diff < 0)
            {
                diff += 7;
            }

            return dt.AddDays(-1 * diff).Date;
        }

        public static DateTime RoundToDay(DateTime time)
        {
            // Integer division drops the time of day, and the tick constructor gives Unspecified
            // kind.
            var d = TimeSpan.FromDays(1).Ticks;
            return new DateTime(time.Ticks / d * d);
        }

        public static DateTime EndOfWeek(DateTime dt, DayOfWeek startOfWeek)
        {
            return StartOfWeek(dt, startOfWeek).AddDays(7);
        }

        public static DateTime StartOfMonth(DateTime dt)
        {
            // Keeps the time of day, so callers add .Date when they need midnight.
            int daysToRemove = Math.Max(dt.Day - 1, 0);
            return dt.AddDays(-daysToRemove);
        }

        public static DateTime EndOfMonth(DateTime dt)
        {
            var tmp = StartOfMonth(dt);
            tmp = tmp.AddMonths(1);
            return tmp.AddDays(-1);
        }

        public static DateTime RoundToHour(DateTime time)
        {
            var d = TimeSpan.FromHours(1).Ticks;
            return new DateTime(time.Ticks / d * d);
        }
    }
}
