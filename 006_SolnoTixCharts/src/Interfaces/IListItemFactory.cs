/*
 * Builds the item lists offered for intervals, chart types and domain periods.
 */
using IxneDor.Core;
using SolnoTix.Charts.ContextMenus;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.ViewModels;
using System.Collections.Generic;

namespace SolnoTix.Charts.Interfaces
{
    public interface IListItemFactory
    {
        IEnumerable<IntervalInfo> CreateIntervals();
        /// <summary>
        /// The types argument defaults to null when the caller passes none.
        /// </summary>
        IEnumerable<ChartTypeInfo> CreateChartTypes(IEnumerable<ChartType> types = null);
        IList<ItemModel<PeriodType>> CreateDomainPeriods(PeriodType basePeriod);
    }
}
