/*
 * Checks every AbstractTimeIntervalCalculator subclass against a fixed Wednesday afternoon: the
 * start and end of its period, and the label ToString gives. End is exclusive, so each period ends
 * where the next one starts. A second test checks that periods looked up just after midnight on
 * the first day of a year reach back into the previous year.
 */
using System;
using DBManagerLib;
using Xunit;

public class IntervalTests
{
    // A Wednesday afternoon.
    static readonly DateTime Now = new DateTime(2026, 3, 11, 14, 25, 30);

    static void Check(AbstractTimeIntervalCalculator calculator, DateTime start, DateTime end, string label)
    {
        TimeInterval interval = calculator.GetTimeInterval(Now);
        Assert.Equal(start, interval.Start);
        Assert.Equal(end, interval.End);
        Assert.Equal(label, calculator.ToString());
    }

    [Fact]
    public void EachCalculatorGivesItsPeriod()
    {
        // Hour labels are built with the same {0:t} short-time format, so the expected text
        // follows the current culture.
        Check(new ThisHourInterval(), new DateTime(2026, 3, 11, 14, 0, 0), new DateTime(2026, 3, 11, 15, 0, 0), "This hour (" + string.Format("{0:t}", new DateTime(2026, 3, 11, 14, 0, 0)) + ")");
        Check(new LastHourInterval(), new DateTime(2026, 3, 11, 13, 0, 0), new DateTime(2026, 3, 11, 14, 0, 0), "Last hour (" + string.Format("{0:t}", new DateTime(2026, 3, 11, 13, 0, 0)) + ")");
        Check(new TodayInterval(), new DateTime(2026, 3, 11), new DateTime(2026, 3, 12), "Today (Wed)");
        Check(new YesterdayInterval(), new DateTime(2026, 3, 10), new DateTime(2026, 3, 11), "Yesterday (Tue)");
        // Weeks run from Sunday: from this Wednesday, the start is three days back and the end
        // seven days after that.
        Check(new ThisWeekInterval(), new DateTime(2026, 3, 8), new DateTime(2026, 3, 15), "This week");
        Check(new LastWeekInterval(), new DateTime(2026, 3, 1), new DateTime(2026, 3, 8), "Last week");
        Check(new ThisMonthInterval(), new DateTime(2026, 3, 1), new DateTime(2026, 4, 1), "This month (Mar)");
        Check(new LastMonthInterval(), new DateTime(2026, 2, 1), new DateTime(2026, 3, 1), "Last month (Feb)");
        Check(new ThisYearInterval(), new DateTime(2026, 1, 1), new DateTime(2027, 1, 1), "This year (2026)");
        Check(new LastYearInterval(), new DateTime(2025, 1, 1), new DateTime(2026, 1, 1), "Last year (2025)");
        // NullInterval gives an empty interval at the passed time, labelled with the text it was
        // given.
        Check(new NullInterval("Custom"), Now, Now, "Custom");
    }

    [Fact]
    public void PeriodsCrossYearBoundaries()
    {
        var newYear = new DateTime(2027, 1, 1, 0, 30, 0);
        Assert.Equal(new DateTime(2026, 12, 31, 23, 0, 0), new LastHourInterval().GetTimeInterval(newYear).Start);
        Assert.Equal(new DateTime(2026, 12, 31), new YesterdayInterval().GetTimeInterval(newYear).Start);
        Assert.Equal(new DateTime(2026, 12, 1), new LastMonthInterval().GetTimeInterval(newYear).Start);
        // The new year's week began on the previous year's last Sunday.
        Assert.Equal(new DateTime(2026, 12, 27), new ThisWeekInterval().GetTimeInterval(newYear).Start);
    }
}
