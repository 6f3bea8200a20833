/*
 * Maps UTC tick times to the UTC start and end of the chart bar holding them, with day, week,
 * month and year bars beginning at 17:00 Eastern time. GetStartPeriod and GetEndPeriod dispatch on
 * the interval to helpers that build times on the Eastern wall clock and convert them to UTC
 * through EstTimezone. The hour helpers work in Eastern time themselves, stepping over the
 * daylight-saving gap and choosing one reading for the repeated hour. The two Shift methods move
 * year-or-longer bar dates between the 17:00 Eastern form and a midnight calendar date.
 */
using System;
using SolnoTix.Charts.Services.Enums;

namespace SolnoTix.UI.Business.BarData
{
    /// <summary>
    /// Calculates start and end dates of bars for a chart period.
    /// Trading days start at 17:00 Eastern Standard Time.
    /// </summary>
    public static class BarDateCalculator
    {
        /// <summary>
        /// Fallback for FromSerializedString; it must stay above EstTimezone, since static
        /// initializers run in textual order and GetTimeZone reads it.
        /// </summary>
        private static readonly string SerializedTZ =
                "Eastern Standard Time;-300;(UTC-05:00) Eastern Time (US & Canada);Eastern Standard Time;"
                            + "Eastern Daylight Time;[01:01:0001;12:31:2006;60;[0;02:00:00;4;1;0;];[0;02:00:00;10;5;0;];]"
                            + "[01:01:2007;12:31:9999;60;[0;02:00:00;3;2;0;];[0;02:00:00;11;1;0;];];";

        private static readonly TimeZoneInfo EstTimezone = GetTimeZone();

        private const int ShiftForEasternStandardTime = 17; /*Eastern Standard Time*/

        /// <summary>
        /// The span from GetIntervalInfo only sizes minute and hour buckets; day and longer bars
        /// start at a single calendar boundary whatever the span.
        /// </summary>
        public static DateTime GetStartPeriod(this DateTime tickDate, PeriodType period)
        {
            IntervalType interval;
            int span;
            period.GetIntervalInfo(out interval, out span);

            switch (interval)
            {
                case IntervalType.Minute:
                    {
                        // Floors the minute to a multiple of span and drops seconds: 10:37 with
                        // span 15 gives 37/15*15 = 30, so 10:30:00.
                        var minuteBucket = (tickDate.Minute/span)*span;
                        return new DateTime(tickDate.Year, tickDate.Month, tickDate.Day, tickDate.Hour, minuteBucket,
                                            0, tickDate.Kind);
                    }
                case IntervalType.Hour:
                    {
                        return GetHourBarDateThatTickIsIn(tickDate, span);
                    }
                case IntervalType.Day:
                    {
                        var startOfEstDay = StartOfDay(tickDate);
                        return new DateTime(startOfEstDay.Year, startOfEstDay.Month, startOfEstDay.Day, startOfEstDay.Hour, 0, 0, startOfEstDay.Kind);
                    }
                case IntervalType.Week:
                    {
                        var startOfWeek = StartOfWeek(tickDate, DayOfWeek.Sunday);
                        return new DateTime(startOfWeek.Year, startOfWeek.Month, startOfWeek.Day, startOfWeek.Hour, 0, 0, startOfWeek.Kind);
                    }
                case IntervalType.Month:
                    {
                        var startOfMonth = StartOfMonth(tickDate);
                        return new DateTime(startOfMonth.Year, startOfMonth.Month, startOfMonth.Day, startOfMonth.Hour, 0, 0, startOfMonth.Kind);
                    }
                case IntervalType.Year:
                    {
                        var startOfYear = StartOfYear(tickDate);
                        return new DateTime(startOfYear.Year, startOfYear.Month, startOfYear.Day, startOfYear.Hour, 0, 0, startOfYear.Kind);
                    }
                default:
                    throw new ArgumentOutOfRangeException("period", "PeriodType= " + period.ToString());
            }
        }

        /// <summary>
        /// tickDate is taken as the bar start; the day and longer cases recompute the 17:00 Eastern
        /// boundary instead of adding fixed hours.
        /// </summary>
        public static DateTime GetEndPeriod(DateTime tickDate, IntervalType interval, int span)
        {

            switch (interval)
            {
                case IntervalType.Minute:
                    {
                        return tickDate.AddMinutes(span);
                    }
                case IntervalType.Hour:
                    {
                        return GetEndHourPeriod(tickDate, span);
                    }
                case IntervalType.Day:
                    {
                        return EndOfDay(tickDate, span);
                    }
                case IntervalType.Week:
                    {
                        return EndOfWeek(tickDate, span);
                    }
                case IntervalType.Month:
                    {
                        return EndOfMonth(tickDate, span);
                    }
                case IntervalType.Year:
                    {
                        return EndOfYear(tickDate, span);
                    }
                default:
                    throw new ArgumentOutOfRangeException("interval");
            }
        }

        #region Calculaton of BarDate

        /// <summary>
        /// dateTime is compared as UTC. In winter both candidates fall at 22:00 UTC, so 21:00 UTC
        /// maps to the previous day's 22:00 and 23:00 UTC to the same day's 22:00.
        /// </summary>
        public static DateTime StartOfDay(DateTime dateTime)
        {
            var prevDate = PreviousDayStartDate(dateTime);
            var curDate = CurrentDayStartDate(dateTime);

            return prevDate <= dateTime && dateTime < curDate ? prevDate : curDate;
        }

        public static DateTime EndOfDay(DateTime dateTime, int span)
        {
            var startOfEstDay = StartOfDay(dateTime).AddDays(span);

            // Rebuilding from the calendar day gives 21:00 or 22:00 UTC according to daylight
            // saving on the end day, rather than keeping the start's UTC hour.
            return CurrentDayStartDate(startOfEstDay);
        }

        public static DateTime EndOfYear(DateTime dateTime, int span)
        {
            return StartOfYear(dateTime).AddYears(span);
        }

        /// <summary>
        /// Kind is set to Unspecified because ConvertTimeToUtc can throw for a Utc or Local value
        /// paired with another source zone; the time of day of tickDate is dropped.
        /// </summary>
        public static DateTime PreviousDayStartDate(DateTime tickDate)
        {
            return TimeZoneInfo.ConvertTimeToUtc(
                DateTime.SpecifyKind(tickDate.Date.AddDays(-1) + TimeSpan.FromHours(ShiftForEasternStandardTime),
                                     DateTimeKind.Unspecified), EstTimezone);
        }

        public static DateTime CurrentDayStartDate(DateTime tickDate)
        {
            return
                TimeZoneInfo.ConvertTimeToUtc(
                    DateTime.SpecifyKind(
                        new DateTime(tickDate.Year, tickDate.Month, tickDate.Day, ShiftForEasternStandardTime, 0,
                                     0, DateTimeKind.Utc), DateTimeKind.Unspecified), EstTimezone);

        }

        /// <summary>
        /// diff wraps by 7 into 0 to 6, so a Wednesday start with Sunday as target gives 3. The
        /// weekday is read from the UTC start, which shares its calendar day with 17:00 Eastern.
        /// </summary>
        public static DateTime StartOfWeek(DateTime dateTime, DayOfWeek startOfWeek)
        {
            var startOfDay = StartOfDay(dateTime);

            var diff = (int)startOfDay.DayOfWeek - (int)startOfWeek;
            if (diff < 0)
            {
                diff += 7;
            }

            startOfDay = startOfDay.AddDays(-1 * diff);
            return CurrentDayStartDate(startOfDay);
        }

        public static DateTime EndOfWeek(DateTime dateTime, int span)
        {
            return CurrentDayStartDate(StartOfWeek(dateTime, DayOfWeek.Sunday).AddDays(7 * span));
        }

        /// <summary>
        /// Only a tick on a month's last calendar day can fall into the next month: StartOfDay
        /// returning that same day means it is at or after 17:00 Eastern, and nextDay carries it
        /// over.
        /// </summary>
        public static DateTime StartOfMonth(DateTime dateTime)
        {
            var monthStart = dateTime;

            var nextDay = dateTime.AddDays(1);
            if (nextDay.Month != dateTime.Month)
            {
                monthStart = StartOfDay(dateTime);
                if (dateTime.Day == monthStart.Day)
                {
                    monthStart = nextDay;
                }
            }

            return PreviousDayStartDate(new DateTime(monthStart.Year, monthStart.Month, 1, 0, 0, 0, monthStart.Kind));
        }

        public static DateTime EndOfMonth(DateTime dateTime, int span)
        {
            // Stepping onto the 1st keeps AddMonths from clamping a 31st to a shorter month.
            var nextMonth = StartOfMonth(dateTime).AddDays(1);

            return PreviousDayStartDate(nextMonth.AddMonths(span));
        }

        /// <summary>
        /// Same rule as StartOfMonth, applied to the last day of a year.
        /// </summary>
        public static DateTime StartOfYear(DateTime dateTime)
        {
            var yearStart = dateTime; 

            var nextDay = dateTime.AddDays(1);
            if (nextDay.Year != dateTime.Year)
            {
                yearStart = StartOfDay(dateTime);
                if (dateTime.Day == yearStart.Day)
                {
                    yearStart = nextDay;
                }
            }

            return PreviousDayStartDate(new DateTime(yearStart.Year, 1, 1, 0, 0, 0, yearStart.Kind));
        }

        /// <summary>
        /// Larger spans add hours on the Eastern wall clock so bar ends line up with the buckets of
        /// GetHourBarDateThatTickIsIn.
        /// </summary>
        public static DateTime GetEndHourPeriod(DateTime currentBarUtc, int span)
        {
            if (span == 1)
            {
                return currentBarUtc.AddHours(span);
            }

            var estDate = TimeZoneInfo.ConvertTimeFromUtc(currentBarUtc, EstTimezone);

            var estDateEnd = estDate.AddHours(span);
            // ConvertTimeToUtc throws for a time inside this gap.
            while (EstTimezone.IsInvalidTime(estDateEnd)) // gap is DST Switched on
            {
                estDateEnd = estDateEnd.AddHours(1);
            }

            // ConvertTimeToUtc reads a repeated hour as standard time; the manual form takes the
            // daylight reading instead, so 01:00 becomes 05:00 UTC.
            var endDateUtc = EstTimezone.IsAmbiguousTime(estDateEnd)
                                 ? DateTime.SpecifyKind(
                                     estDateEnd - EstTimezone.BaseUtcOffset - TimeSpan.FromHours(1),
                                     DateTimeKind.Utc)
                                 : TimeZoneInfo.ConvertTimeToUtc(estDateEnd, EstTimezone);

            return endDateUtc;
        }

        public static DateTime GetHourBarDateThatTickIsIn(DateTime tickDateUtc, int span)
        {
            var estDate = TimeZoneInfo.ConvertTimeFromUtc(tickDateUtc, EstTimezone);

            var curHour = estDate.Hour;
            // Hours before 17:00 belong to the trading day begun on the previous date and count as
            // 24 to 40 from it.
            if (curHour < ShiftForEasternStandardTime)
            {
                curHour = curHour + 24;
                estDate = estDate.AddDays(-1);
            }

            // With span 4, 23:30 gives (6/4)*4+17 = 21, so 21:00; 02:15 gives curHour 26 and
            // (9/4)*4+17 = 25, so 01:00 on the next date.
            var estDateHourSpan = estDate.Date.AddHours(((curHour - ShiftForEasternStandardTime)/span)*span + ShiftForEasternStandardTime);
            // A bucket start in the spring-forward gap does not exist, so it is pushed forward hour
            // by hour, matching GetEndHourPeriod.
            while (EstTimezone.IsInvalidTime(estDateHourSpan))
            {
                estDateHourSpan = estDateHourSpan.AddHours(1);
            }

            // If conversion EST to UTC is not straightforward we need convert it manually 
            var barDate = EstTimezone.IsAmbiguousTime(estDateHourSpan)
                           ? DateTime.SpecifyKind(
                               estDateHourSpan - EstTimezone.BaseUtcOffset - TimeSpan.FromHours(1),
                               DateTimeKind.Utc)
                           : TimeZoneInfo.ConvertTimeToUtc(estDateHourSpan, EstTimezone);

            return barDate;
        }

        #endregion

        /// <summary>
        /// Translate est tick date that stored in Utc datetime with kind = unspecified
        /// to Utc tick date for corresponding calendar date (kind = unspecified)
        /// </summary>
        public static DateTime ShiftEstTimeInUtcToUtcCalendarDate(this DateTime tickDate, PeriodType period)
        {
            // Only PeriodType values ordered at or after Year are shifted.
            if (period < PeriodType.Year)
            {
                return tickDate;
            }

            var nextDay = tickDate.AddDays(1);
            // 17:00 Eastern on the eve becomes midnight of the next calendar day, with Kind Utc.
            return new DateTime(nextDay.Year, nextDay.Month, nextDay.Day, 0, 0, 0, DateTimeKind.Utc);
        }

        /// <summary>
        /// Translate Utc time that stored in Utc datetime with kind = unspecified
        /// that actually represents calendar date to Utc datetime for EST timezone
        /// </summary>
        public static DateTime ShiftUtcCalendarDateToEstTimeInUtc(this DateTime tickDate, PeriodType period)
        {
            // Inverse for the same periods: midnight becomes 17:00 Eastern on the day before, in
            // UTC.
            return period < PeriodType.Year ? tickDate : PreviousDayStartDate(tickDate);
        }

        /// <summary>
        /// Falls back to SerializedTZ only when the id is not found or invalid; other exceptions
        /// from the lookup propagate.
        /// </summary>
        private static TimeZoneInfo GetTimeZone()
        {
            try
            {
                return TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time");
            }
            catch (TimeZoneNotFoundException)
            {
            }
            catch (InvalidTimeZoneException)
            {
            }
            return TimeZoneInfo.FromSerializedString(SerializedTZ);
        }
    }
}
