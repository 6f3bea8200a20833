/*
 * Algorithm description extended with trading-system state. Callers can set the auto-trade switch
 * and amount, and it exposes the trigger, graphics, highlight, trade, trend and alert collections.
 */
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.Algo.Core.Interfaces
{
    public interface ITradingSystemAdapter : IAlgorithmAdapter
    {
        bool AutoTradeEnabled { get; set; }

        decimal Amount { get; set; }

        ITrigger[] Triggers { get; }

        IGraphics[] Graphics { get; }

        IHighlight[] Highlights { get; }

        ITrading[] Trades { get; }

        ITrading[] Tradings { get; }

        ITrend[] Trends { get; }

        IAlert[] Alerts { get; }
    }
}
