using System.Linq;
using CydaFen.DeveloperModule.Business.QuoteStorage;
using SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest;
using Xunit;

namespace SolnoTix.Tests.Terminal
{
    /// <summary>
    /// The back tester's metrics: MetricsCollection over the simulated trades of a trading system run
    /// (ViewModelsBackTestTests.BackTest), oldest first as BackTestDataSource keeps them. BackTestDataSource
    /// itself (fill prices, P/L, equity curve) waits for ApiMarketInformationDTO (014), so the P/L of each
    /// trade and the running equity are set here as it sets them: equity moves only where a trade has a P/L.
    /// The login dialog (LoginViewModel, LoginFlowManager, Session) is not in the library yet: no test of it here.
    /// </summary>
    public class DialogsTests
    {
        private const decimal StartingCash = 1000m;

        private static Metric[] Metrics(double[] closesOldestFirst, params decimal?[] pnlOfEachTrade)
        {
            var trades = Enumerable.Reverse(ViewModelsBackTestTests.BackTest(closesOldestFirst)).ToArray();
            var equity = StartingCash;
            var next = 0;
            foreach (var trade in trades)
            {
                if (trade.TradeActions != TradeActions.None)
                {
                    trade.Pnl = pnlOfEachTrade[next++];
                    equity += trade.Pnl ?? 0m;
                }

                trade.EquityCurve = equity;
            }

            Assert.Equal(pnlOfEachTrade.Length, next);
            return new MetricsCollection(trades, StartingCash, new Instrument { PriceDecimalPlaces = 2 }).ToArray();
        }

        private static void AssertMetric(Metric[] metrics, TradeMetric metric, decimal? all, decimal? shortTrades, decimal? longTrades)
        {
            var row = metrics.Single(m => m.TradeMetric == metric);
            Assert.Equal(all, row.AllTrade);
            Assert.Equal(shortTrades, row.ShortTrade);
            Assert.Equal(longTrades, row.LongTrade);
        }

        [Fact]
        public void MetricsOfAZigzagRunSplitByShortAndLong()
        {
            // Crosses alternate: short (open buy) at bars 3, 7, 11 and long (open sell) at bars 5, 9.
            var metrics = Metrics(new double[] { 3, 2, 1, 2, 3, 2, 1, 2, 3, 2, 1, 2, 3 }, 50m, 0m, 20m, -80m, -30m);

            Assert.Equal(19, metrics.Length);
            AssertMetric(metrics, TradeMetric.NetProfit, -40m, 40m, -80m);
            AssertMetric(metrics, TradeMetric.NetProfitPercentage, -0.04m, 0.04m, -0.08m);
            AssertMetric(metrics, TradeMetric.GrossProfit, 70m, 70m, 0m);
            AssertMetric(metrics, TradeMetric.GrossLoss, -110m, -30m, -80m);
            AssertMetric(metrics, TradeMetric.ExpectedPayoff, -8m, 13.33m, -40m);

            // Equity 1000, 1050, 1050, 1070, 990, 960: lowest 960, largest fall 1070 -> 960.
            AssertMetric(metrics, TradeMetric.AbsoluteDrawdown, 40m, null, null);
            AssertMetric(metrics, TradeMetric.MaximalDrawdown, 110m, null, null);
            AssertMetric(metrics, TradeMetric.RelativeDrawdown, 110m / 1070m, null, null);

            // The zero P/L trade counts as a trade but neither wins nor loses, and does not break a run.
            AssertMetric(metrics, TradeMetric.CountOfTrades, 5m, 3m, 2m);
            AssertMetric(metrics, TradeMetric.CountOfProfitableTrades, 2m, 2m, 0m);
            AssertMetric(metrics, TradeMetric.CountOfLosingTrades, 2m, 1m, 1m);
            AssertMetric(metrics, TradeMetric.PercentageOfProfitableTrades, 0.4m, 2m / 3m, 0m);
            AssertMetric(metrics, TradeMetric.MaxNoConsecutiveWins, 2m, 2m, 0m);
            AssertMetric(metrics, TradeMetric.MaxNoConsecutiveLosses, 2m, 1m, 1m);

            // Largest loss shows positive; a side without winners has no largest or average win.
            AssertMetric(metrics, TradeMetric.LargestProfitableTrade, 50m, 50m, null);
            AssertMetric(metrics, TradeMetric.AverageProfitableTrade, 35m, 35m, null);
            AssertMetric(metrics, TradeMetric.LargestLosingTrade, 80m, 30m, 80m);
            AssertMetric(metrics, TradeMetric.AverageLosingTrade, -55m, -30m, -80m);
        }

        [Fact]
        public void RunWithoutTradesHasNoRatiosAndNoDrawdown()
        {
            // A flat series never crosses: nothing to divide by, so ratios stay empty instead of failing.
            var metrics = Metrics(new double[] { 2, 2, 2, 2, 2 });

            AssertMetric(metrics, TradeMetric.NetProfit, 0m, 0m, 0m);
            AssertMetric(metrics, TradeMetric.CountOfTrades, 0m, 0m, 0m);
            AssertMetric(metrics, TradeMetric.ExpectedPayoff, null, null, null);
            AssertMetric(metrics, TradeMetric.PercentageOfProfitableTrades, null, null, null);
            AssertMetric(metrics, TradeMetric.LargestProfitableTrade, null, null, null);
            AssertMetric(metrics, TradeMetric.AbsoluteDrawdown, 0m, null, null);
            AssertMetric(metrics, TradeMetric.MaximalDrawdown, 0m, null, null);
            AssertMetric(metrics, TradeMetric.MaxNoConsecutiveWins, 0m, 0m, 0m);
        }
    }
}
