/*
 * Declares a factory for the predefined lists the instrument chart offers for selection:
 * intervals, chart types and domain periods.
 */
using System.Collections.Generic;
using IxneDor.Core;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.ViewModels;

namespace SolnoTix.UI.ViewModels.InstrumentChart
{
    /// <summary>
    /// Creates predefined lists of items to choose
    /// </summary>
    public interface IListItemFactory
    {
        IEnumerable<IntervalInfo> CreateIntervals();

        /// <summary>
        /// The types argument is optional and defaults to null when omitted.
        /// </summary>
        IEnumerable<ChartTypeInfo> CreateChartTypes(IEnumerable<ChartType> types = null);

        /// <summary>
        /// Returns a list of period items built relative to the given base period.
        /// </summary>
        IList<ItemModel<PeriodType>> CreateDomainPeriods(PeriodType basePeriod);        
    }
}
