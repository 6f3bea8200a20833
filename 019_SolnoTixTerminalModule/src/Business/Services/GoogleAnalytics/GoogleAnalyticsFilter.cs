/*
 * Whitelists the performance counter samples that may be sent to analytics. A sample passes only
 * when its counter type and category together match an entry in a fixed table. That table mixes
 * categories from several enums (trading actions, dialog views, docking views, chart actions),
 * stored as object so they fit one array.
 */
namespace SolnoTix.TerminalModule.Business.Services.GoogleAnalytics
{
    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Performance.Counters;
    using SolnoTix.Services.Performance.Filters;

    using System;
    using System.Linq;

    using TerminalViews = TerminalModule.Views.Docking.TerminalViews;
    using TerminalDialogViews = TerminalModule.Views.Docking.TerminalDialogViews;
    using CommonViews = GALVENO.UI.Core.CommonViews;

    public class GoogleAnalyticsFilter : IPerformanceCounterFilter
    {
        /// <summary>
        /// Each entry pairs a counter type with the category expected under it. Both parts must
        /// match, and entry order does not matter.
        /// </summary>
        private static readonly Tuple<PerformanceCounterType, object>[] TimingActionsPairs =
                                {
                                    new Tuple<PerformanceCounterType, object>(PerformanceCounterType.Actions, EventActions.PlaceOrder),
                                    new Tuple<PerformanceCounterType, object>(PerformanceCounterType.Actions, EventActions.ChangeOrderPosition),
                                    new Tuple<PerformanceCounterType, object>(PerformanceCounterType.Actions, EventActions.ClosePosition),
                                    new Tuple<PerformanceCounterType, object>(PerformanceCounterType.Dialogs, TerminalDialogViews.OrderForm),
                                    new Tuple<PerformanceCounterType, object>(PerformanceCounterType.Views, TerminalViews.SearchForMarket),
                                    new Tuple<PerformanceCounterType, object>(PerformanceCounterType.Actions, EventActions.OpenPosition),
                                    new Tuple<PerformanceCounterType, object>(PerformanceCounterType.Actions, EventActions.ClosePositions),
                                    new Tuple<PerformanceCounterType, object>(PerformanceCounterType.Views, CommonViews.Chart),
                                    new Tuple<PerformanceCounterType, object>(PerformanceCounterType.Chart, ChartEventActions.DataLoad),
                                    new Tuple<PerformanceCounterType, object>(PerformanceCounterType.Chart, ChartEventActions.PrepareGraphicsPath)
                                };

        /// <summary>
        /// Linear scan of the table. For example, (Actions, EventActions.PlaceOrder) returns true,
        /// while (Views, EventActions.PlaceOrder) returns false because the counter type differs. A
        /// boxed enum's Equals also requires the same enum type, so a value from another enum with
        /// the same number does not match. A null category matches nothing.
        /// </summary>
        public bool IsEnabled(PerformanceCounterType counter, object category)
        {
            return TimingActionsPairs.Any(e => e.Item1 == counter && e.Item2.Equals(category));
        }
    }
}
