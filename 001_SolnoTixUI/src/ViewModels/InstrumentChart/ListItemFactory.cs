/*
 * Builds the option lists that chart view models show: the fixed set of chart intervals, the
 * domain periods allowed above a base period, and entries for the chart types. Each entry gets the
 * localization registry passed in at construction, which is used for labels. Every call makes new
 * item objects, so callers get independent lists.
 */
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
    public class ListItemFactory : IListItemFactory
    {
        private const string NoneKey = "InstrumentChart_None";
        private readonly ILocalizationRegistry _localizationRegistry;

        /// <summary>
        /// The registry is required because every factory method uses it for labels.
        /// </summary>
        public ListItemFactory(ILocalizationRegistry localizationRegistry)
        {
            if (localizationRegistry == null)
            {
                throw new ArgumentNullException("localizationRegistry");
            }

            _localizationRegistry = localizationRegistry;
        }
        
        /// <summary>
        /// Returns sixteen entries in a fixed order, from ticks up to one year. HourX12, DayX5 and
        /// DayX10 appear only in the domain period list.
        /// </summary>
        public IEnumerable<IntervalInfo> CreateIntervals()
        {
            return new[]
                       {
                           new IntervalInfo(PeriodType.Tick, _localizationRegistry, "TICKS"),
                           new IntervalInfo(PeriodType.Min, _localizationRegistry, "1MIN"),
                           new IntervalInfo(PeriodType.MinX2, _localizationRegistry, "2MIN"),
                           new IntervalInfo(PeriodType.MinX3, _localizationRegistry, "3MIN"),
                           new IntervalInfo(PeriodType.MinX5, _localizationRegistry, "5MIN"),
                           new IntervalInfo(PeriodType.MinX10, _localizationRegistry, "10MIN"),
                           new IntervalInfo(PeriodType.MinX15, _localizationRegistry, "15MIN"),
                           new IntervalInfo(PeriodType.MinX30, _localizationRegistry, "30MIN"),

                           new IntervalInfo(PeriodType.Hour, _localizationRegistry, "1HR"),
                           new IntervalInfo(PeriodType.HourX2, _localizationRegistry, "2HR"),
                           new IntervalInfo(PeriodType.HourX4, _localizationRegistry, "4HR"),
                           new IntervalInfo(PeriodType.HourX8, _localizationRegistry, "8HR"),

                           new IntervalInfo(PeriodType.Day, _localizationRegistry, "1DAY"),
                           new IntervalInfo(PeriodType.Week, _localizationRegistry, "1WK"),
                           new IntervalInfo(PeriodType.Month, _localizationRegistry, "1MON"),
                           new IntervalInfo(PeriodType.Year, _localizationRegistry, "1YR"),
                       };
        }

        /// <summary>
        /// Always starts with a localized "None" entry, then adds each listed period whose enum
        /// value is strictly greater than basePeriod. Entries appear in the order of the checks
        /// below, not sorted by value. For example, a basePeriod of Hour fails the Hour check and
        /// every earlier check that compares against a smaller value, so the list keeps only None
        /// and the later periods that rank above Hour in the enum. Adding a new period means
        /// placing a check here at the position it should take in the list.
        /// </summary>
        public IList<ItemModel<PeriodType>> CreateDomainPeriods(PeriodType basePeriod)
        {
            // The "None" label comes from the current provider at call time, so the list holds the
            // language active when it was built.
            var items = new List<ItemModel<PeriodType>> { new ItemModel<PeriodType>(_localizationRegistry.CurrentProvider.GetString(NoneKey), PeriodType.None) };

            if (basePeriod < PeriodType.Min)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 1), PeriodType.Min));
            }

            if (basePeriod < PeriodType.MinX2)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 2), PeriodType.MinX2));
            }

            if (basePeriod < PeriodType.MinX3)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 3), PeriodType.MinX3));
            }

            if (basePeriod < PeriodType.MinX5)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 5), PeriodType.MinX5));
            }

            if (basePeriod < PeriodType.MinX10)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 10), PeriodType.MinX10));
            }

            if (basePeriod < PeriodType.MinX15)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 15), PeriodType.MinX15));
            }

            if (basePeriod < PeriodType.MinX30)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 30), PeriodType.MinX30));
            }

            if (basePeriod < PeriodType.Hour)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Hour, 1), PeriodType.Hour));
            }

            if (basePeriod < PeriodType.HourX2)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Hour, 2), PeriodType.HourX2));
            }

            if (basePeriod < PeriodType.HourX4)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Hour, 4), PeriodType.HourX4));
            }

            if (basePeriod < PeriodType.HourX8)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Hour, 8), PeriodType.HourX8));
            }

            if (basePeriod < PeriodType.HourX12)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Hour, 12), PeriodType.HourX12));
            }

            if (basePeriod < PeriodType.Day)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Day, 1), PeriodType.Day));
            }

            if (basePeriod < PeriodType.DayX5)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Day, 5), PeriodType.DayX5));
            }

            // Week is checked between DayX5 and DayX10, so when both are present Week is listed
            // before ten days.
            if (basePeriod < PeriodType.Week)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Week, 1), PeriodType.Week));
            }

            if (basePeriod < PeriodType.DayX10)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Day, 10), PeriodType.DayX10));
            }

            if (basePeriod < PeriodType.Month)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Month, 1), PeriodType.Month));
            }

            if (basePeriod < PeriodType.Year)
            {
                items.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Year, 1), PeriodType.Year));
            }

            return items;
        }
        
        /// <summary>
        /// With no argument, or null, every ChartType value is used; an empty sequence gives an
        /// empty result.
        /// </summary>
        public IEnumerable<ChartTypeInfo> CreateChartTypes(IEnumerable<ChartType> types = null)
        {
            var items = types ?? EnumHelper.GetValues<ChartType>();

            // ToArray builds the ChartTypeInfo objects once, so enumerating the result again does
            // not create new objects or repeat localization lookups.
            return items.Select(e => new ChartTypeInfo(e, _localizationRegistry)).ToArray();
        }
    }
}
