/*
 * Builds the localized option lists behind chart menus: a fixed set of intervals, the periods a
 * base period may be grouped into, and the chart types. Each method builds new objects on every
 * call and draws its text from the injected localization registry; CreateDomainPeriods reads the
 * registry's CurrentProvider at call time. CreateDomainPeriods chooses which periods to offer by
 * comparing the numeric values of PeriodType members. As a result, the entries that appear depend
 * on the values those members are given.
 */
using System.Collections.Generic;
using System.Linq;
using IxneDor.Core;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.ViewModels;

namespace SolnoTix.Charts.ContextMenus
{
    public class ListItemFactory : IListItemFactory
    {
        /// <summary>
        /// Localization key for the text of the None entry that heads every list from
        /// CreateDomainPeriods.
        /// </summary>
        private const string NoneKey = "InstrumentChart_None";
        private readonly ILocalizationRegistry _localizationRegistry;

        public ListItemFactory(ILocalizationRegistry localizationRegistry)
        {
            _localizationRegistry = localizationRegistry;
        }

        /// <summary>
        /// Returns a new array of sixteen intervals, from ticks to one year, in the order shown.
        /// HourX12, DayX5 and DayX10, which CreateDomainPeriods can offer, are not among them.
        /// </summary>
        public IEnumerable<IntervalInfo> CreateIntervals()
        {
            return new []
            {
                new IntervalInfo(_localizationRegistry, PeriodType.Tick, "TICKS"),
                new IntervalInfo(_localizationRegistry, PeriodType.Min, "1MIN"),
                new IntervalInfo(_localizationRegistry, PeriodType.MinX2, "2MIN"),
                new IntervalInfo(_localizationRegistry, PeriodType.MinX3, "3MIN"),
                new IntervalInfo(_localizationRegistry, PeriodType.MinX5, "5MIN"),
                new IntervalInfo(_localizationRegistry, PeriodType.MinX10, "10MIN"),
                new IntervalInfo(_localizationRegistry, PeriodType.MinX15, "15MIN"),
                new IntervalInfo(_localizationRegistry, PeriodType.MinX30, "30MIN"),
                new IntervalInfo(_localizationRegistry, PeriodType.Hour, "1HR"),
                new IntervalInfo(_localizationRegistry, PeriodType.HourX2, "2HR"),
                new IntervalInfo(_localizationRegistry, PeriodType.HourX4, "4HR"),
                new IntervalInfo(_localizationRegistry, PeriodType.HourX8, "8HR"),
                new IntervalInfo(_localizationRegistry, PeriodType.Day, "1DAY"),
                new IntervalInfo(_localizationRegistry, PeriodType.Week, "1WK"),
                new IntervalInfo(_localizationRegistry, PeriodType.Month, "1MON"),
                new IntervalInfo(_localizationRegistry, PeriodType.Year, "1YR")
            };
        }

        /// <summary>
        /// Lists None first, then each period whose numeric value is strictly greater than
        /// basePeriod, in the order the checks appear rather than by enum value. A period equal to
        /// the base is left out: with basePeriod Min the Min entry is skipped. A base at or above
        /// every checked value leaves only None.
        /// </summary>
        public IList<ItemModel<PeriodType>> CreateDomainPeriods(PeriodType basePeriod)
        {
            var result = new List<ItemModel<PeriodType>>
            {
                new ItemModel<PeriodType>(_localizationRegistry.CurrentProvider.GetString(NoneKey, false), PeriodType.None)
            };

            // Casting both sides to int compares declared enum values; PeriodType.Tick, for
            // example, offers one minute only if Tick's value is below Min's.
            if ((int)basePeriod < (int)PeriodType.Min)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 1), PeriodType.Min));

            if ((int)basePeriod < (int)PeriodType.MinX2)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 2), PeriodType.MinX2));

            if ((int)basePeriod < (int)PeriodType.MinX3)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 3), PeriodType.MinX3));

            if ((int)basePeriod < (int)PeriodType.MinX5)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 5), PeriodType.MinX5));

            if ((int)basePeriod < (int)PeriodType.MinX10)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 10), PeriodType.MinX10));

            if ((int)basePeriod < (int)PeriodType.MinX15)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 15), PeriodType.MinX15));

            if ((int)basePeriod < (int)PeriodType.MinX30)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 30), PeriodType.MinX30));

            if ((int)basePeriod < (int)PeriodType.Hour)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Hour, 1), PeriodType.Hour));

            if ((int)basePeriod < (int)PeriodType.HourX2)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Hour, 2), PeriodType.HourX2));

            if ((int)basePeriod < (int)PeriodType.HourX4)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Hour, 4), PeriodType.HourX4));

            if ((int)basePeriod < (int)PeriodType.HourX8)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Hour, 8), PeriodType.HourX8));

            if ((int)basePeriod < (int)PeriodType.HourX12)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Hour, 12), PeriodType.HourX12));

            if ((int)basePeriod < (int)PeriodType.Day)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Day, 1), PeriodType.Day));

            if ((int)basePeriod < (int)PeriodType.DayX5)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Day, 5), PeriodType.DayX5));

            // Week is checked before DayX10, so when both qualify the list shows Week ahead of ten
            // days, whatever their numeric values.
            if ((int)basePeriod < (int)PeriodType.Week)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Week, 1), PeriodType.Week));

            if ((int)basePeriod < (int)PeriodType.DayX10)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Day, 10), PeriodType.DayX10));

            if ((int)basePeriod < (int)PeriodType.Month)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Month, 1), PeriodType.Month));

            if ((int)basePeriod < (int)PeriodType.Year)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Year, 1), PeriodType.Year));

            // The list is new and mutable, so a caller may change it without affecting later
            // calls.
            return result;
        }

        public IEnumerable<ChartTypeInfo> CreateChartTypes(IEnumerable<ChartType> types = null)
        {
            // A null types argument falls back to EnumHelper.GetValues<ChartType>(). ToArray
            // creates the ChartTypeInfo objects once here, so enumerating the result again returns
            // the same instances instead of new ones on each pass.
            return (types ?? EnumHelper.GetValues<ChartType>()).Select(e => new ChartTypeInfo(e, _localizationRegistry)).ToArray();
        }
    }
}
