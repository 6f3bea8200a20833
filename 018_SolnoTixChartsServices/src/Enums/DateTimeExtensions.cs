/*
 * Provides calendar arithmetic keyed on PeriodType. It can measure a gap in periods, step a date
 * by periods, test whether a date lies on a period boundary, pick a period from two dates and
 * round a date down to the start of its period. Each switch throws ArgumentOutOfRangeException for
 * a PeriodType it does not list. Diff counts Month and Year as fixed numbers of days, while
 * AddPeriod moves them with the calendar methods. GetDifference orders its two arguments before it
 * calls the private implementation, which needs the later date first.
 */
using System;

namespace SolnoTix.Charts.Services.Enums
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Returns the distance between the dates in units of the period as an absolute value, with
        /// a fraction when the gap is not whole. Month counts 31-day units, so a 62-day gap gives
        /// 2.0 and a 30-day gap about 0.97. Tick counts milliseconds.
        /// </summary>
        public static Double Diff(this DateTime first, DateTime second, PeriodType period)
        {
            switch (period)
            {
                // Whole years come from the year numbers. The time left after shifting second by
                // that many years adds a fraction of 365 days, so one year and 73 days apart gives
                // 1 + 73/365 = 1.2. That leftover is negative when first falls earlier in its
                // year, which pulls the count below the year-number difference.
                case PeriodType.Year:
                    int year = first.Year - second.Year;
                    return Math.Abs(year + ((first - second.AddYears(year)).TotalDays / 365));
                case PeriodType.Month:
                    return Math.Abs((first - second).TotalDays/31);
                case PeriodType.Day:
                    return Math.Abs((first - second).TotalDays);
                case PeriodType.DayX5:
                    return Math.Abs((first - second).TotalDays) / 5;
                
                case PeriodType.Week:
                    return Math.Abs((first - second).TotalDays)/7;
                case PeriodType.DayX10:
                    return Math.Abs((first - second).TotalDays)/10;
                case PeriodType.Hour:
                    return Math.Abs((first - second).TotalHours);
                case PeriodType.HourX12:
                    return Math.Abs((first - second).TotalHours) / 12;
                case PeriodType.HourX2:
                    return Math.Abs((first - second).TotalHours) / 2;
                case PeriodType.HourX4:
                    return Math.Abs((first - second).TotalHours) / 4;
                case PeriodType.HourX8:
                    return Math.Abs((first - second).TotalHours) / 8;
                case PeriodType.Min:
                    return Math.Abs((first - second).TotalMinutes);
                case PeriodType.MinX15:
                    return Math.Abs((first - second).TotalMinutes)/15;
                case PeriodType.MinX10:
                    return Math.Abs((first - second).TotalMinutes)/10;
                case PeriodType.MinX3:
                    return Math.Abs((first - second).TotalMinutes)/3;
                case PeriodType.MinX5:
                    return Math.Abs((first - second).TotalMinutes)/5;
                case PeriodType.MinX30:
                    return Math.Abs((first - second).TotalMinutes) / 30;
                case PeriodType.MinX2:
                    return Math.Abs((first - second).TotalMinutes)/2;
                case PeriodType.Second:
                    return Math.Abs((first - second).TotalSeconds);
                case PeriodType.SecondX10:
                    return Math.Abs((first - second).TotalSeconds)/10;
                case PeriodType.SecondX30:
                    return Math.Abs((first - second).TotalSeconds)/30;
                case PeriodType.SecondX5:
                    return Math.Abs((first - second).TotalSeconds)/5;
                case PeriodType.Tick:
                    return Math.Abs((first - second).TotalMilliseconds);
                default:
                    throw new ArgumentOutOfRangeException("period", "PeriodType= " + period.ToString());
            }
        }

        /// <summary>
        /// Moves the date by factor periods; a negative factor moves it back. Year and Month use
        /// AddYears and AddMonths, which take whole numbers, so factor is cut toward zero there:
        /// 1.7 months adds one month, while 1.7 for Day adds one day and about 16.8 hours. Multiple
        /// periods scale factor first, so HourX4 with factor 3 adds 12 hours.
        /// </summary>
        public static DateTime AddPeriod(this DateTime date, PeriodType period, double factor)
        {
            switch (period)
            {
                case PeriodType.Year:
                    return date.AddYears((Int32)factor);
                case PeriodType.Month:
                    return date.AddMonths((Int32) factor);
                case PeriodType.Day:
                    return date.AddDays(factor);
                case PeriodType.DayX5:
                    return date.AddDays(factor*5);
                case PeriodType.Week:
                    return date.AddDays(factor*7);
                case PeriodType.DayX10:
                    return date.AddDays(factor * 10);
                case PeriodType.Hour:
                    return date.AddHours(factor);
                case PeriodType.HourX12:
                    return date.AddHours(factor*12);
                case PeriodType.HourX2:
                    return date.AddHours(factor * 2);
                case PeriodType.HourX4:
                    return date.AddHours(factor * 4);
                case PeriodType.HourX8:
                    return date.AddHours(factor * 8);
                case PeriodType.Min:
                    return date.AddMinutes(factor);
                case PeriodType.MinX10:
                    return date.AddMinutes(factor * 10);
                case PeriodType.MinX15:
                    return date.AddMinutes(factor * 15);
                case PeriodType.MinX30:
                    return date.AddMinutes(factor * 30);
                case PeriodType.MinX2:
                    return date.AddMinutes(factor*2);
                case PeriodType.MinX3:
                    return date.AddMinutes(factor*3);
                case PeriodType.MinX5:
                    return date.AddMinutes(factor*5);
                case PeriodType.Second:
                    return date.AddSeconds(factor);
                case PeriodType.SecondX10:
                    return date.AddSeconds(factor * 10);
                case PeriodType.SecondX30:
                    return date.AddSeconds(factor * 30);
                case PeriodType.SecondX5:
                    return date.AddSeconds(factor * 5);
                // Tick steps in milliseconds, the same unit Diff returns for Tick.
                case PeriodType.Tick:
                    return date.AddMilliseconds(factor);
                default:
                    throw new ArgumentOutOfRangeException("period", "PeriodType= " + period.ToString());
            }
        }

        /// <summary>
        /// Tests whether the date sits on a period boundary by checking that every finer field is
        /// zero. A multiple period first checks its base boundary, then checks that its field
        /// divides by the multiplier. So 10:45:00.000 passes MinX15 and MinX5 but not MinX30 or
        /// Hour, and Tick accepts any date.
        /// </summary>
        public static bool IsMultipleOf(this DateTime date, PeriodType period)
        {
            switch (period)
            {
                case PeriodType.Year:
                    return date.Month == 1 && date.Day == 1 && date.Hour == 0 && date.Minute == 0 && date.Second == 0 && date.Millisecond == 0;
                case PeriodType.Month:
                    return date.Day == 1 && date.Hour == 0 && date.Minute == 0 && date.Second == 0 && date.Millisecond == 0;
                case PeriodType.Day:
                    return date.Hour == 0 && date.Minute == 0 && date.Second == 0 && date.Millisecond == 0;
                // Day multiples test the day of the month, so DayX5 accepts days 5, 10, 15, 20, 25
                // and 30 at midnight.
                case PeriodType.DayX5:
                    return date.IsMultipleOf(PeriodType.Day) && date.Day%5 == 0;
                case PeriodType.Week:
                    // Week boundaries are Sundays at midnight, the same day that Truncate steps
                    // back to for Week.
                    return date.IsMultipleOf(PeriodType.Day) && (date.DayOfWeek == DayOfWeek.Sunday);
                case PeriodType.DayX10:
                    return date.IsMultipleOf(PeriodType.Day) && date.Day % 10 == 0;
                case PeriodType.Hour:
                    return date.Minute == 0 && date.Second == 0 && date.Millisecond == 0;
                case PeriodType.HourX12:
                    return date.IsMultipleOf(PeriodType.Hour) && date.Hour % 12 == 0;
                case PeriodType.HourX2:
                    return date.IsMultipleOf(PeriodType.Hour) && date.Hour % 2 == 0;
                case PeriodType.HourX4:
                    return date.IsMultipleOf(PeriodType.Hour) && date.Hour % 4 == 0;
                case PeriodType.HourX8:
                    return date.IsMultipleOf(PeriodType.Hour) && date.Hour % 8 == 0;
                case PeriodType.Min:
                    return date.Second == 0 && date.Millisecond == 0;
                case PeriodType.MinX10:
                    return date.IsMultipleOf(PeriodType.Min) && date.Minute % 10 == 0;
                case PeriodType.MinX15:
                    return date.IsMultipleOf(PeriodType.Min) && date.Minute % 15 == 0;
                case PeriodType.MinX30:
                    return date.IsMultipleOf(PeriodType.Min) && date.Minute % 30 == 0;
                case PeriodType.MinX2:
                    return date.IsMultipleOf(PeriodType.Min) && date.Minute % 2 == 0;
                case PeriodType.MinX3:
                    return date.IsMultipleOf(PeriodType.Min) && date.Minute % 3 == 0;
                case PeriodType.MinX5:
                    return date.IsMultipleOf(PeriodType.Min) && date.Minute % 5 == 0;
                case PeriodType.Second:
                    return date.Millisecond == 0;
                case PeriodType.SecondX10:
                    return date.IsMultipleOf(PeriodType.Second) && date.Second % 10 == 0;
                case PeriodType.SecondX30:
                    return date.IsMultipleOf(PeriodType.Second) && date.Second % 30 == 0;
                case PeriodType.SecondX5:
                    return date.IsMultipleOf(PeriodType.Second) && date.Second % 5 == 0;
                case PeriodType.Tick:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException("period", "PeriodType= " + period.ToString());
            }
        }

        /// <summary>
        /// Names the coarsest calendar field that differs, comparing fields rather than the time
        /// span. So 23:59 and 00:00 of the next day in the same month give Day, although they are a
        /// minute apart. Below the hour it compares minute buckets of 5, 3 and 2: minutes 14 and 16
        /// differ in fifths (2 and 3) and give MinX5, while 10 and 11 share every bucket and give
        /// Min. Seconds work the same way with buckets of 30, 10 and 5. Milliseconds are ignored,
        /// so dates equal to the second give Tick.
        /// </summary>
        public static PeriodType GetMaxDifference(this DateTime first, DateTime second)
        {
            if (first.Year != second.Year)
                return PeriodType.Year;
            if (first.Month != second.Month)
                return PeriodType.Month;
            if (first.Day != second.Day)
                return PeriodType.Day;
            if (first.Hour != second.Hour)
                return PeriodType.Hour;
            if(first.Minute/5 != second.Minute/5)
                return PeriodType.MinX5;
            if (first.Minute / 3 != second.Minute /3)
                return PeriodType.MinX3;
            if (first.Minute / 2 != second.Minute /2)
                return PeriodType.MinX2;
            if (first.Minute != second.Minute)
                return PeriodType.Min;
            if (first.Second / 30 != second.Second / 30)
                return PeriodType.SecondX30;
            if (first.Second / 10 != second.Second / 10)
                return PeriodType.SecondX10;
            if (first.Second / 5 != second.Second / 5)
                return PeriodType.SecondX5;
            if (first.Second != second.Second)
                return PeriodType.Second;
            return PeriodType.Tick;
        }

        /// <summary>
        /// Picks a period from the size of the gap rather than from calendar fields. The later date
        /// is passed first, so the implementation's precondition holds whichever order the caller
        /// uses.
        /// </summary>
        public static PeriodType GetDifference(this DateTime first, DateTime second)
        {
            if (first < second)
                return GetDifferenceImpl(second, first);
            else
                return GetDifferenceImpl(first, second);
        }

        /// <summary>
        /// Expects first to be the later date. Checks run from coarse to fine and return on the
        /// first match, so the result is the largest listed period that the gap reaches.
        /// </summary>
        private static PeriodType GetDifferenceImpl(DateTime first, DateTime second)
        {
            if (first < second)
                throw new ArgumentException("second must be less or equal ", "second");

            // A year-number gap of two or more always spans a full year. A gap of exactly one
            // counts only if first has reached the same point in the following year, so late
            // December to early January falls through to the month check.
            int diff = first.Year - second.Year;
            if (diff > 1)
                return PeriodType.Year;
            if (diff == 1)
            {
                if (first >= second.AddYears(1))
                    return PeriodType.Year;
            }

            // The full-month test uses AddMonths, so the threshold follows month lengths; past
            // this check the TimeSpan is shorter than one calendar month.
            if (first >= second.AddMonths(1))
                return PeriodType.Month;

            TimeSpan span = first - second;

            
            // Only the largest nonzero part of the span counts: Days, then Hours, Minutes and
            // Seconds, each sorted into buckets by the period multiples. A gap of 8 days gives
            // Week. A gap of 3 hours 20 minutes gives HourX2, since 3 / 4 is 0 and 3 / 2 is 1, and
            // a gap of 16 minutes gives MinX15.
            if ((diff = span.Days) > 0)
            {
               
                if (diff / 10 > 0)
                    return PeriodType.DayX10;
                if (diff / 7 > 0)
                    return PeriodType.Week;
                if (diff / 5 > 0)
                    return PeriodType.DayX5;
               
                return PeriodType.Day;
            }
            if ((diff = span.Hours) > 0)
            {
                if (diff / 12 > 0)
                    return PeriodType.HourX12;
                if (diff / 8 > 0)
                    return PeriodType.HourX8;
                if (diff / 4 > 0)
                    return PeriodType.HourX4;
                if (diff / 2 > 0)
                    return PeriodType.HourX2;
                return PeriodType.Hour;
            }

            if ((diff = span.Minutes) > 0)
            {
                if (diff / 30 > 0)
                    return PeriodType.MinX30;
                if (diff / 15 > 0)
                    return PeriodType.MinX15;
                if (diff / 10 > 0)
                    return PeriodType.MinX10;
                if (diff / 5 > 0)
                    return PeriodType.MinX5;
                if (diff / 3 > 0)
                    return PeriodType.MinX3;
                if (diff / 2 > 0)
                    return PeriodType.MinX2;
               
                return PeriodType.Min;
            }

            if ((diff = span.Seconds) > 0)
            {
                if (diff / 30 > 0)
                    return PeriodType.SecondX30;
                if (diff / 10 > 0)
                    return PeriodType.SecondX10;
                if (diff / 5 > 0)
                    return PeriodType.SecondX5;
                return PeriodType.Second;
            }

            // Reached for equal dates and for gaps under one second.
            return PeriodType.Tick;

        }

        /// <summary>
        /// Rounds the date down to the start of the period that contains it. Every branch except
        /// Tick builds a new DateTime from the fields, so milliseconds are dropped and Kind becomes
        /// Unspecified; Tick returns the date unchanged.
        /// </summary>
        public static DateTime Truncate(this DateTime date, PeriodType period)
        {
            switch (period)
            {
                case PeriodType.Year:
                    return new DateTime(date.Year, 1, 1, 0, 0, 0);

                case PeriodType.Month:
                    return new DateTime(date.Year, date.Month, 1, 0, 0, 0);
                case PeriodType.Day:
                    return new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
                case PeriodType.DayX5:
                {
                    // The day of the month is rounded down to a multiple of the step. Days below
                    // the step give 0, which is not a valid day, so they map to the 1st. For
                    // DayX5, day 3 becomes the 1st, day 7 the 5th and day 23 the 20th.
                    int truncated = Truncate(date.Day, 5);
                    return new DateTime(date.Year, date.Month, truncated == 0 ? 1 : truncated, 0, 0, 0);
                }
                case PeriodType.Week:
                    // DayOfWeek counts from Sunday as 0, so subtracting it lands on the Sunday
                    // before, which may be in the previous month or year; a Wednesday moves back
                    // three days.
                    return new DateTime(date.Year, date.Month, date.Day, 0, 0, 0).AddDays(-(int)date.DayOfWeek);
                case PeriodType.DayX10:
                {
                    int truncated = Truncate(date.Day, 10);
                    return new DateTime(date.Year, date.Month, truncated == 0 ? 1 : truncated, 0, 0, 0);
                }
                case PeriodType.Hour:
                    return new DateTime(date.Year, date.Month, date.Day, date.Hour, 0, 0);
                case PeriodType.HourX12:
                    // Hour multiples round within the day: hour 14 becomes 12 for HourX12 and 8
                    // for HourX8, since 14 % 8 is 6.
                    return new DateTime(date.Year, date.Month, date.Day, Truncate(date.Hour, 12), 0, 0);
                case PeriodType.HourX2:
                    return new DateTime(date.Year, date.Month, date.Day, Truncate(date.Hour, 2), 0, 0);
                case PeriodType.HourX4:
                    return new DateTime(date.Year, date.Month, date.Day, Truncate(date.Hour, 4), 0, 0);
                case PeriodType.HourX8:
                    return new DateTime(date.Year, date.Month, date.Day, Truncate(date.Hour, 8), 0, 0);
                case PeriodType.Min:
                    return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0);
                case PeriodType.MinX2:
                    return new DateTime(date.Year, date.Month, date.Day, date.Hour, Truncate(date.Minute, 2), 0);
                case PeriodType.MinX3:
                    return new DateTime(date.Year, date.Month, date.Day, date.Hour, Truncate(date.Minute, 3), 0);
                case PeriodType.MinX5:
                    return new DateTime(date.Year, date.Month, date.Day, date.Hour, Truncate(date.Minute, 5), 0);
                case PeriodType.MinX10:
                    return new DateTime(date.Year, date.Month, date.Day, date.Hour, Truncate(date.Minute, 10), 0);
                case PeriodType.MinX15:
                    return new DateTime(date.Year, date.Month, date.Day, date.Hour, Truncate(date.Minute, 15), 0);
                case PeriodType.MinX30:
                    return new DateTime(date.Year, date.Month, date.Day, date.Hour, Truncate(date.Minute, 30), 0);
                case PeriodType.Second:
                    return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second);
                case PeriodType.SecondX5:
                    return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, Truncate(date.Second, 5));
                case PeriodType.SecondX10:
                    return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, Truncate(date.Second, 10));
                case PeriodType.SecondX30:
                    return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, Truncate(date.Second, 30));
                case PeriodType.Tick:
                    return date;
                default:
                    throw new ArgumentOutOfRangeException("period", "PeriodType= " + period);
            }
        }

        private static int Truncate(int value, int etalon)
        {
            // Subtracts the remainder, which rounds a nonnegative value down to a multiple of
            // etalon: 47 with 15 gives 45, and 9 with 10 gives 0.
            return value - value%etalon;
        }


        
    }
}
