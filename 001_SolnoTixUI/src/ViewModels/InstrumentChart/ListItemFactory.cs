using System;
using System.Collections.Generic;
using System.Linq;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.ViewModels;
using GALVENO.Services.Localization;
using IxneDor.Settings;
using IxneDor.Core;
using IxneDor.Helpers;

namespace SolnoTix.UI.ViewModels.InstrumentChart
{
    /// <summary>
    /// Builds the localized items for the chart's interval, domain period and chart type pickers.
    /// </summary>
    public class ListItemFactory : IListItemFactory
    {
        private const string NoneKey = "InstrumentChart_None";
        private readonly ILocalizationRegistry _localizationRegistry;

        public ListItemFactory(ILocalizationRegistry localizationRegistry)
        {
            if (localizationRegistry == null)
            {
                throw new ArgumentNullException("localizationRegistry");
            }

            _localizationRegistry = localizationRegistry;
        }
        
        /// <summary>
        /// Returns a new array on each call, and the array order is the display order. TwelveHours,
        /// FiveDays and TenDays are not in this list, though CreateDomainPeriods offers them.
        /// </summary>
        public IEnumerable<IntervalInfo> CreateIntervals()
        {
            return new[]
                       {
                           new IntervalInfo(PeriodType.Tick, _localizationRegistry, "TICKS"),
                           new IntervalInfo(PeriodType.OneMinute, _localizationRegistry, "1MIN"),
                           new IntervalInfo(PeriodType.TwoMinutes, _localizationRegistry, "2MIN"),
                           new IntervalInfo(PeriodType.ThreeMinutes, _localizationRegistry, "3MIN"),
                           new IntervalInfo(PeriodType.FiveMinutes, _localizationRegistry, "5MIN"),
                           new IntervalInfo(PeriodType.TenMinutes, _localizationRegistry, "10MIN"),
                           new IntervalInfo(PeriodType.FifteenMinutes, _localizationRegistry, "15MIN"),
                           new IntervalInfo(PeriodType.ThirtyMinutes, _localizationRegistry, "30MIN"),

                           new IntervalInfo(PeriodType.OneHour, _localizationRegistry, "1HR"),
                           new IntervalInfo(PeriodType.TwoHours, _localizationRegistry, "2HR"),
                           new IntervalInfo(PeriodType.FourHours, _localizationRegistry, "4HR"),
                           new IntervalInfo(PeriodType.EightHours, _localizationRegistry, "8HR"),

                           new IntervalInfo(PeriodType.OneDay, _localizationRegistry, "1DAY"),
                           new IntervalInfo(PeriodType.OneWeek, _localizationRegistry, "1WK"),
                           new IntervalInfo(PeriodType.OneMonth, _localizationRegistry, "1MON"),
                           new IntervalInfo(PeriodType.OneYear, _localizationRegistry, "1YR"),
                       };
        }

        /// <summary>
        /// Returns None first, then every period whose enum value is greater than basePeriod. The
        /// checks compare underlying enum values, so the PeriodType order must follow duration. For
        /// basePeriod FiveMinutes the list is None, 10 min, 15 min, 30 min, then 1 h up to 1 year.
        /// For OneYear or above, only None remains.
        /// </summary>
        public IList<ItemModel<PeriodType>> CreateDomainPeriods(PeriodType basePeriod)
        {
            // None is always present, whatever the base period. Its text comes from the provider
            // that is current at this call.
            var items = new List<ItemModel<PeriodType>> { new ItemModel<PeriodType>(_localizationRegistry.CurrentProvider.GetString(NoneKey), PeriodType.None) };

            if (basePeriod < PeriodType.OneMinute)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 1), PeriodType.OneMinute));
            }

            if (basePeriod < PeriodType.TwoMinutes)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 2), PeriodType.TwoMinutes));
            }

            if (basePeriod < PeriodType.ThreeMinutes)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 3), PeriodType.ThreeMinutes));
            }

            if (basePeriod < PeriodType.FiveMinutes)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 5), PeriodType.FiveMinutes));
            }

            if (basePeriod < PeriodType.TenMinutes)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 10), PeriodType.TenMinutes));
            }

            if (basePeriod < PeriodType.FifteenMinutes)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 15), PeriodType.FifteenMinutes));
            }

            if (basePeriod < PeriodType.ThirtyMinutes)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 30), PeriodType.ThirtyMinutes));
            }

            if (basePeriod < PeriodType.OneHour)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Hour, 1), PeriodType.OneHour));
            }

            if (basePeriod < PeriodType.TwoHours)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Hour, 2), PeriodType.TwoHours));
            }

            if (basePeriod < PeriodType.FourHours)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Hour, 4), PeriodType.FourHours));
            }

            if (basePeriod < PeriodType.EightHours)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Hour, 8), PeriodType.EightHours));
            }

            if (basePeriod < PeriodType.TwelveHours)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Hour, 12), PeriodType.TwelveHours));
            }

            if (basePeriod < PeriodType.OneDay)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Day, 1), PeriodType.OneDay));
            }

            if (basePeriod < PeriodType.FiveDays)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Day, 5), PeriodType.FiveDays));
            }

            if (basePeriod < PeriodType.OneWeek)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Week, 1), PeriodType.OneWeek));
            }

            // The order of these checks is the order of the list, so ten days comes after one
            // week.
            if (basePeriod < PeriodType.TenDays)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Day, 10), PeriodType.TenDays));
            }

            if (basePeriod < PeriodType.OneMonth)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Month, 1), PeriodType.OneMonth));
            }

            if (basePeriod < PeriodType.OneYear)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Year, 1), PeriodType.OneYear));
            }

            return items;
        }
        
        /// <summary>
        /// With types null, every ChartType value is offered. ToArray creates the ChartTypeInfo
        /// objects once instead of on each enumeration.
        /// </summary>
        public IEnumerable<ChartTypeInfo> CreateChartTypes(IEnumerable<ChartType> types = null)
        {
            var items = types ?? EnumHelper.GetValues<ChartType>();

            return items.Select(e => new ChartTypeInfo(e, _localizationRegistry)).ToArray();
        }
    }
}
