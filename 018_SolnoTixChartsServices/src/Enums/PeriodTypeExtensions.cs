/*
 * Derives facts from a PeriodType value: its sort index from an IndexAttribute on the enum member,
 * and its IntervalType and span pair. It also tells whether the value lies in the range from Day
 * to Year and gives its nominal length in milliseconds. GetIntervalInfo reverses
 * IntervalType.ToPeriod for the periods that both of them handle.
 */
using System;
using System.Reflection;
using IxneDor.Helpers;

namespace SolnoTix.Charts.Services.Enums
{
    public static class PeriodTypeExtensions
    {
        public static int GetIndex(this PeriodType period)
        {
            // Uses reflection: the enum value's name finds its field on the enum type, and the
            // IndexAttribute read from that field supplies the index. Each member passed here is
            // therefore expected to carry IndexAttribute.
            return TypeHelper.GetAttribute<IndexAttribute>(period.GetType().GetField(period.ToString()), false).Value;
        }

        public static void GetIntervalInfo(this PeriodType period, out IntervalType intervalType, out Int32 span)
        {
            // Span starts at 1, so the single-unit cases need not set it. DayX5 gives Day and 5,
            // and HourX4 gives Hour and 4. Second, SecondX5, SecondX10 and SecondX30 are not
            // listed and throw ArgumentOutOfRangeException.
            span = 1;

            switch (period)
            {
                case PeriodType.Year:
                    intervalType = IntervalType.Year;
                    break;
                case PeriodType.Month:
                    intervalType = IntervalType.Month;
                    break;
                case PeriodType.Day:
                    intervalType = IntervalType.Day;
                    break;
                case PeriodType.DayX5:
                    intervalType = IntervalType.Day;
                    span = 5;
                    break;
                case PeriodType.Week:
                    intervalType = IntervalType.Week;
                    break;
                case PeriodType.DayX10:
                    intervalType = IntervalType.Day;
                    span = 10;
                    break;
                case PeriodType.Hour:
                    intervalType = IntervalType.Hour;
                    break;
                case PeriodType.HourX12:
                    intervalType = IntervalType.Hour;
                    span = 12;
                    break;
                case PeriodType.HourX2:
                    intervalType = IntervalType.Hour;
                    span = 2;
                    break;
                case PeriodType.HourX4:
                    intervalType = IntervalType.Hour;
                    span = 4;
                    break;
                case PeriodType.HourX8:
                    intervalType = IntervalType.Hour;
                    span = 8;
                    break;
                case PeriodType.Min:
                    intervalType = IntervalType.Minute;
                    break;
                case PeriodType.MinX10:
                    intervalType = IntervalType.Minute;
                    span = 10;
                    break;
                case PeriodType.MinX15:
                    intervalType = IntervalType.Minute;
                    span = 15;
                    break;
                case PeriodType.MinX30:
                    intervalType = IntervalType.Minute;
                    span = 30;
                    break;
                case PeriodType.MinX2:
                    intervalType = IntervalType.Minute;
                    span = 2;
                    break;
                case PeriodType.MinX3:
                    intervalType = IntervalType.Minute;
                    span = 3;
                    break;
                case PeriodType.MinX5:
                    intervalType = IntervalType.Minute;
                    span = 5;
                    break;
                case PeriodType.Tick:
                    intervalType = IntervalType.Tick;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("period", String.Format("Not supported period {0}", period));
            }

        }

        public static Boolean IsTimeLessPeriod(this PeriodType period)
        {
            // Compares the underlying enum values, so the result is true for Day, for Year and for
            // every member whose value lies between them. Which periods those are depends on the
            // numeric order of PeriodType.
            return period >= PeriodType.Day && period <= PeriodType.Year;
        }

        public static Int64 TotalMilliseconds(this PeriodType period)
        {
            // Builds each length from a smaller unit, down to Second as 1000, so Hour is 1000 * 60
            // * 60 = 3,600,000 and Day is 86,400,000. Month and Year are fixed at 31 and 365 days,
            // as in Diff, which makes Year 31,536,000,000, a value beyond Int32.
            switch (period)
            {
                case PeriodType.Year:
                    return TotalMilliseconds(PeriodType.Day)*365;
                case PeriodType.Month:
                    return TotalMilliseconds(PeriodType.Day)*31;
                case PeriodType.Day:
                    return TotalMilliseconds(PeriodType.Hour)*24;
                case PeriodType.DayX5:
                    return TotalMilliseconds(PeriodType.Day)*5;
                case PeriodType.Week:
                    return TotalMilliseconds(PeriodType.Day)*7;
                case PeriodType.DayX10:
                    return TotalMilliseconds(PeriodType.Day)*10;
                case PeriodType.Hour:
                    return TotalMilliseconds(PeriodType.Min)*60;
                case PeriodType.HourX12:
                    return TotalMilliseconds(PeriodType.Hour)*12;
                case PeriodType.HourX2:
                    return TotalMilliseconds(PeriodType.Hour)*2;
                case PeriodType.HourX4:
                    return TotalMilliseconds(PeriodType.Hour) * 4;
                case PeriodType.HourX8:
                    return TotalMilliseconds(PeriodType.Hour) * 8;
                case PeriodType.Min:
                    return TotalMilliseconds(PeriodType.Second)*60;
                case PeriodType.MinX10:
                    return TotalMilliseconds(PeriodType.Min)*10;
                case PeriodType.MinX15:
                    return TotalMilliseconds(PeriodType.Min) * 15;
                case PeriodType.MinX30:
                    return TotalMilliseconds(PeriodType.Min) * 30;
                case PeriodType.MinX2:
                    return TotalMilliseconds(PeriodType.Min)*2;
                case PeriodType.MinX3:
                    return TotalMilliseconds(PeriodType.Min) * 3;
                case PeriodType.MinX5:
                    return TotalMilliseconds(PeriodType.Min) * 5;
                case PeriodType.Second:
                    return 1000;
                case PeriodType.SecondX10:
                    return TotalMilliseconds(PeriodType.Second) * 10;
                case PeriodType.SecondX30:
                    return TotalMilliseconds(PeriodType.Second) * 30;
                case PeriodType.SecondX5:
                    return TotalMilliseconds(PeriodType.Second) * 5;
                case PeriodType.Tick:
                    // A tick counts as one millisecond, as in Diff and AddPeriod.
                    return 1;
                default:
                    throw new ArgumentOutOfRangeException("period");
            }
        }
    }
}
