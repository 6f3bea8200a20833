using SolnoTix.Charts;
using SolnoTix.Charts.Interfaces;
using SolnoTix.UI.Business.Services;

namespace CydaFen.DeveloperModule.Business
{
    /// <summary>
    /// Implements <see cref="IChartBootstrapper"/>, tuned for use with Algo Studio
    /// </summary>
    internal class StudioChartBootstrapper : ChartBootstrapper
    {
        /// <summary>
        /// Creates a <see cref="ITradeTextBuilder"/> instance
        /// </summary>
        /// <returns>An <see cref="ITradeTextBuilder"/> instance</returns>
        protected override ITradeTextBuilder CreateTradeTextBuilder()
        {
            // Every argument but the last is a service held by the base bootstrapper. The final
            // one is passed as null for the studio.
            return new TradeTextBuilder(
                LocalizationRegistry,
                DataFormatterService,
                ModelTracker,
                PeriodService,
                BarService,
                TickService,
                ChartTypeService,
                TemplateService,
                TimeService,
                ListItemFactory,
                null);
        }

    }
}
