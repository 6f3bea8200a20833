/*
 * Maps an IntervalType and a span count to a PeriodType and to a localized interval label. Labels
 * are looked up through the registry's current provider by the resource keys declared here, then
 * combined with the span. Period conversion accepts only the spans that have a matching PeriodType
 * and throws ArgumentOutOfRangeException for any other.
 */
using System;
using IxneDor.Interfaces.Localization;

namespace SolnoTix.Charts.Services.Enums
{
    public static class IntervalTypeExtensions
    {
        /// <summary>
        /// GetIntervalName reads these resource keys from the current localization provider, so
        /// each key must match an entry that the provider can resolve.
        /// </summary>
        internal const string MinuteSingularKey = "InstrumentChart_MinuteSingular";
        internal const string MinutePluralKey = "InstrumentChart_MinutePlural";
        internal const string HourSingularKey = "InstrumentChart_HourSingular";
        internal const string HourPluralKey = "InstrumentChart_HourPlural";
        internal const string DaySingularlKey = "InstrumentChart_DaySingular";
        internal const string DayPluralKey = "InstrumentChart_DayPlural";
        internal const string WeekSingularKey = "InstrumentChart_WeekSingular";
        internal const string MonthlySingularKey = "InstrumentChart_MonthlySingular";
        internal const string YearlySingularKey = "InstrumentChart_YearlySingular";
        internal const string TickKey = "InstrumentChart_Tick";

        /// <summary>
        /// Minute and hour labels carry the span with a singular or plural word, and day labels
        /// leave out the number when the span is 1. Week, month, year and tick labels ignore the
        /// span. The provider is read once per call, so the label follows whichever provider is
        /// current at that moment.
        /// </summary>
        public static String GetIntervalName(this ILocalizationRegistry registry, IntervalType intervalType, Int32 span)
        {
            ILocalizationProvider provider = registry.CurrentProvider;
            switch (intervalType)
            {
                case IntervalType.Minute:
                    return Combine(span, provider.GetString(MinuteSingularKey, false), provider.GetString(MinutePluralKey, false));
                case IntervalType.Hour:
                    return Combine(span, provider.GetString(HourSingularKey, false), provider.GetString(HourPluralKey, false));
                case IntervalType.Day:
                    return DayCombine(span, provider.GetString(DaySingularlKey, false), provider.GetString(DayPluralKey, false));
                case IntervalType.Week:
                    return provider.GetString(WeekSingularKey, false);
                case IntervalType.Month:
                    return provider.GetString(MonthlySingularKey, false);
                case IntervalType.Year:
                    return provider.GetString(YearlySingularKey, false);
                case IntervalType.Tick:
                    return provider.GetString(TickKey, false);
                default:
                    throw new ArgumentOutOfRangeException("intervalType");
            }
        }

        /// <summary>
        /// Week, Month, Year and Tick ignore span. Day, Hour and Minute accept only the spans that
        /// their helper switches list, so a 6-minute interval throws. PeriodType.GetIntervalInfo
        /// does the reverse mapping.
        /// </summary>
        public static PeriodType ToPeriod(this IntervalType type, Int32 span)
        {
            switch (type)
            {
                case IntervalType.Year:
                    return PeriodType.Year;
                case IntervalType.Month:
                    return PeriodType.Month;
                case IntervalType.Week:
                    return PeriodType.Week;
                case IntervalType.Day:
                    return ConvertDayInterval(span);
                case IntervalType.Hour:
                    return ConvertHourInterval(span);
                case IntervalType.Minute:
                    return ConvertMinuteInterval(span);
                case IntervalType.Tick:
                    return PeriodType.Tick;
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        private static String Combine(Int32 value, String signularCase, String pluralCase)
        {
            // Formats value, a hyphen and a word, and picks the singular word only for 1: span 5
            // gives "5-" followed by the plural text.
            return String.Format("{0}-{1}", value, (value == 1 ? signularCase : pluralCase));
        }

        /// <summary>
        /// For a span of 1 only the singular word comes back, without the number. Any other span
        /// goes through Combine, which then always picks the plural word.
        /// </summary>
        private static String DayCombine(Int32 value, String signularCase, String pluralCase)
        {
            if (value != 1)
                return Combine(value, signularCase, pluralCase);

            return signularCase;
        }

        private static PeriodType ConvertDayInterval(int span)
        {
            switch (span)
            {
                case 1:
                    return PeriodType.Day;
                case 5:
                    return PeriodType.DayX5;
                case 10:
                    return PeriodType.DayX10;
                default:
                    throw new ArgumentOutOfRangeException("span");
            }
        }

        private static PeriodType ConvertHourInterval(int span)
        {
            switch (span)
            {
                case 1:
                    return PeriodType.Hour;
                case 2:
                    return PeriodType.HourX2;
                case 4:
                    return PeriodType.HourX4;
                case 8:
                    return PeriodType.HourX8;
                case 12:
                    return PeriodType.HourX12;
                default:
                    throw new ArgumentOutOfRangeException("span");
            }
        }

        private static PeriodType ConvertMinuteInterval(int span)
        {
            switch (span)
            {
                case 1:
                    return PeriodType.Min;
                case 2:
                    return PeriodType.MinX2;
                case 3:
                    return PeriodType.MinX3;
                case 5:
                    return PeriodType.MinX5;
                case 10:
                    return PeriodType.MinX10;
                case 15:
                    return PeriodType.MinX15;
                case 30:
                    return PeriodType.MinX30;
                default:
                    throw new ArgumentOutOfRangeException("span");
            }
        }
    }
}
