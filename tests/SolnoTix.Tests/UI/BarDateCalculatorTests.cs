using System;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.UI.Business.BarData;
using Xunit;

namespace SolnoTix.Tests.UI
{
    /// <summary>
    /// The period boundaries BarSeriesTracker builds bars from ticks with: minute bars floor the
    /// tick's clock, day bars open at 17:00 New York time (22:00 UTC in winter, 21:00 in summer).
    /// </summary>
    public class BarDateCalculatorTests
    {
        private static DateTime Utc(int month, int day, int hour, int minute, int second = 0)
        {
            return new DateTime(2024, month, day, hour, minute, second, DateTimeKind.Utc);
        }

        [Fact]
        public void MinuteBarsStartAtTheLastMultipleOfTheirSpan()
        {
            Assert.Equal(Utc(1, 2, 10, 45), Utc(1, 2, 10, 47, 30).GetStartPeriod(PeriodType.MinX15));
            Assert.Equal(Utc(1, 2, 10, 59), Utc(1, 2, 10, 59, 59).GetStartPeriod(PeriodType.Min));
            Assert.Equal(Utc(1, 2, 11, 0), BarDateCalculator.GetEndPeriod(Utc(1, 2, 10, 45), IntervalType.Minute, 15));
        }

        [Fact]
        public void DayBarsTurnOverAtFivePmEasternWithDaylightSaving()
        {
            // Winter: 16:59:59 EST still belongs to the day bar that opened the evening before.
            Assert.Equal(Utc(1, 1, 22, 0), Utc(1, 2, 21, 59, 59).GetStartPeriod(PeriodType.Day));
            Assert.Equal(Utc(1, 2, 22, 0), Utc(1, 2, 22, 0).GetStartPeriod(PeriodType.Day));
            Assert.Equal(Utc(1, 3, 22, 0), BarDateCalculator.GetEndPeriod(Utc(1, 2, 22, 0), IntervalType.Day, 1));

            // Summer: the boundary moves to 21:00 UTC.
            Assert.Equal(Utc(7, 1, 21, 0), Utc(7, 2, 20, 59).GetStartPeriod(PeriodType.Day));
            Assert.Equal(Utc(7, 2, 21, 0), Utc(7, 2, 21, 0).GetStartPeriod(PeriodType.Day));
        }

        [Fact]
        public void ThreeHourBucketsOnTheSpringForwardNightStartWhenTheClocksJump()
        {
            // 10 March 2024: 02:00 EST jumps to 03:00 EDT (07:00 UTC), so the 02:00 bucket opens
            // at 03:00 EDT, where the 23:00 bar before it ends.
            Assert.Equal(Utc(3, 10, 7, 0), BarDateCalculator.GetHourBarDateThatTickIsIn(Utc(3, 10, 7, 30), 3));
            Assert.Equal(Utc(3, 10, 7, 0), BarDateCalculator.GetHourBarDateThatTickIsIn(Utc(3, 10, 8, 59), 3));
            Assert.Equal(Utc(3, 10, 7, 0), BarDateCalculator.GetEndPeriod(Utc(3, 10, 4, 0), IntervalType.Hour, 3));
        }
    }
}
