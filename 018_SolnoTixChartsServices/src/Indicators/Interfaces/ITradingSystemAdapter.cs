/*
 * Extends the algorithm adapter contract with a settable auto-trade switch and amount, plus
 * read-only arrays of the system's triggers, trends and other outputs.
 */
namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    public interface ITradingSystemAdapter: IAlgorithmAdapter
    {
        bool AutoTradeEnabled { get; set; }
        decimal Amount { get; set; }
        ITrigger[] Triggers { get; }
        IGraphics[] Graphics { get; }
        IHighlight[] Highlights { get; }
        ITrading[] Tradings { get; }
        ITrend[] Trends { get; }
        IAlert[] Alerts { get; }
    }
}
