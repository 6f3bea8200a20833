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
    /// <summary>
    /// Supplies the localized option lists shown in chart menus: bar intervals, aggregation periods
    /// and chart types.
    /// </summary>
    public class ListItemFactory : IListItemFactory
    {
        private const string NoneKey = "InstrumentChart_None";
        private readonly ILocalizationRegistry _localizationRegistry;

        public ListItemFactory(ILocalizationRegistry localizationRegistry)
        {
            _localizationRegistry = localizationRegistry;
        }

        /// <summary>
        /// Returns a new array on every call, so callers may hold or change it without affecting
        /// other menus. Order here is the display order.
        /// </summary>
        public IEnumerable<IntervalInfo> CreateIntervals()
        {
            return new []
            {
                new IntervalInfo(_localizationRegistry, PeriodType.Tick, "TICKS"),
                new IntervalInfo(_localizationRegistry, PeriodType.Minute01, "1MIN"),
                new IntervalInfo(_localizationRegistry, PeriodType.Minute02, "2MIN"),
                new IntervalInfo(_localizationRegistry, PeriodType.Minute03, "3MIN"),
                new IntervalInfo(_localizationRegistry, PeriodType.Minute05, "5MIN"),
                new IntervalInfo(_localizationRegistry, PeriodType.Minute10, "10MIN"),
                new IntervalInfo(_localizationRegistry, PeriodType.Minute15, "15MIN"),
                new IntervalInfo(_localizationRegistry, PeriodType.Minute30, "30MIN"),
                new IntervalInfo(_localizationRegistry, PeriodType.Hour01, "1HR"),
                new IntervalInfo(_localizationRegistry, PeriodType.Hour02, "2HR"),
                new IntervalInfo(_localizationRegistry, PeriodType.Hour04, "4HR"),
                new IntervalInfo(_localizationRegistry, PeriodType.Hour08, "8HR"),
                new IntervalInfo(_localizationRegistry, PeriodType.Day01, "1DAY"),
                new IntervalInfo(_localizationRegistry, PeriodType.Week01, "1WK"),
                new IntervalInfo(_localizationRegistry, PeriodType.Month01, "1MON"),
                new IntervalInfo(_localizationRegistry, PeriodType.Year01, "1YR")
            };
        }

        /// <summary>
        /// Lists only periods strictly coarser than the base period, plus a leading None entry. For
        /// example, a Minute05 base yields None, 10 min, 15 min, 30 min and so on up to 1 year.
        /// </summary>
        public IList<ItemModel<PeriodType>> CreateDomainPeriods(PeriodType basePeriod)
        {
            // None is always first, so the list is never empty, even when the base is Year01.
            var result = new List<ItemModel<PeriodType>>
            {
                new ItemModel<PeriodType>(_localizationRegistry.CurrentProvider.GetString(NoneKey, false), PeriodType.None)
            };

            // Each test compares the enum's numeric values, so it relies on PeriodType being
            // numbered from finest to coarsest. Reordering the enum would change which entries
            // appear.
            if ((int)basePeriod < (int)PeriodType.Minute01)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 1), PeriodType.Minute01));

            if ((int)basePeriod < (int)PeriodType.Minute02)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 2), PeriodType.Minute02));

            if ((int)basePeriod < (int)PeriodType.Minute03)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 3), PeriodType.Minute03));

            if ((int)basePeriod < (int)PeriodType.Minute05)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 5), PeriodType.Minute05));

            if ((int)basePeriod < (int)PeriodType.Minute10)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 10), PeriodType.Minute10));

            if ((int)basePeriod < (int)PeriodType.Minute15)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 15), PeriodType.Minute15));

            if ((int)basePeriod < (int)PeriodType.Minute30)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Minute, 30), PeriodType.Minute30));

            if ((int)basePeriod < (int)PeriodType.Hour01)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Hour, 1), PeriodType.Hour01));

            if ((int)basePeriod < (int)PeriodType.Hour02)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Hour, 2), PeriodType.Hour02));

            if ((int)basePeriod < (int)PeriodType.Hour04)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Hour, 4), PeriodType.Hour04));

            if ((int)basePeriod < (int)PeriodType.Hour08)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Hour, 8), PeriodType.Hour08));

            if ((int)basePeriod < (int)PeriodType.Hour12)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Hour, 12), PeriodType.Hour12));

            if ((int)basePeriod < (int)PeriodType.Day01)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Day, 1), PeriodType.Day01));

            // Day05 is tested before Week01 and Day10 sits after Week01, so display order follows
            // these blocks, not enum order. The threshold for each entry is still its own enum
            // value.
            if ((int)basePeriod < (int)PeriodType.Day05)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Day, 5), PeriodType.Day05));

            if ((int)basePeriod < (int)PeriodType.Week01)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Week, 1), PeriodType.Week01));

            if ((int)basePeriod < (int)PeriodType.Day10)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Day, 10), PeriodType.Day10));

            if ((int)basePeriod < (int)PeriodType.Month01)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Month, 1), PeriodType.Month01));

            if ((int)basePeriod < (int)PeriodType.Year01)
                result.Add(new ItemModel<PeriodType>(IntervalTypeExtensions.GetIntervalName(_localizationRegistry, IntervalType.Year, 1), PeriodType.Year01));

            return result;
        }

        /// <summary>
        /// When types is null, every ChartType value is offered. ToArray fixes the result so the
        /// localized names are read only once.
        /// </summary>
        public IEnumerable<ChartTypeInfo> CreateChartTypes(IEnumerable<ChartType> types = null)
        {
            return (types ?? EnumHelper.GetValues<ChartType>()).Select(e => new ChartTypeInfo(e, _localizationRegistry)).ToArray();
        }
    }
}
