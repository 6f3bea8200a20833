/*
 * Names the summary figures of a back test: net and gross profit and loss, expected payoff, three
 * kinds of drawdown, trade counts and percentages, largest and average wins and losses, and the
 * longest runs of wins and of losses.
 */
namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
    public enum TradeMetric
    {
        NetProfit,
        NetProfitPercentage,
        GrossProfit,
        GrossLoss,
        ExpectedPayoff,
        AbsoluteDrawdown,
        MaximalDrawdown,
        RelativeDrawdown,
        CountOfTrades,
        CountOfProfitableTrades,
        PercentageOfProfitableTrades,
        CountOfLosingTrades,
        PercentageOfLosingTrades,
        LargestProfitableTrade,
        AverageProfitableTrade,
        MaxNoConsecutiveWins,
        LargestLosingTrade,
        AverageLosingTrade,
        MaxNoConsecutiveLosses
    }
}
