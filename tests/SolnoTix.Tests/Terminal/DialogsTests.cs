using System;
using System.Collections.Generic;
using System.Linq;
using CydaFen.DeveloperModule.Business.QuoteStorage;
using GALVENO.Services.Core;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using LightInject;
using Microsoft.Practices.ServiceLocation;
using SolnoTix.Algo.Core.Adapters;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Data.TradingSystems;
using SolnoTix.Algo.Enums;
using SolnoTix.Services.DataObjects;
using SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest;
using Xunit;

namespace SolnoTix.Tests.Terminal
{
    /// <summary>
    /// The back tester: its equity curve as BackTestDataSource.Build makes it for the back-test dialog (SettingsModel),
    /// and MetricsCollection over the simulated trades of a trading system run (ViewModelsBackTestTests.BackTest),
    /// oldest first as BackTestDataSource keeps them, with the P/L of each trade and the running equity set here.
    /// The login dialog (TerminalLoginViewModel, LoginViewModel, LoginFlowManager) is not in the library yet (its
    /// view models wait for 001's and 019's login flow types), and ViewModelBase does not load under Mono: no test of it here.
    /// </summary>
    public class DialogsTests
    {
        private const decimal StartingCash = 1000m;
        private static readonly DateTime Day = new DateTime(2026, 1, 5);

        private static BackTestResult Run(decimal? betPer, params double[] closesOldestFirst)
        {
            // The adapters look up the chart translations through the locator; without one they keep the attribute texts.
            var container = new ServiceContainer();
            container.Register<IChartLocalizationRegistry>(factory => null);
            ServiceLocator.SetLocatorProvider(() => new LightInjectServiceLocator(container));

            var bars = closesOldestFirst.Select((c, i) => (IDataBar)new PriceBar
            {
                Date = Day.AddDays(i), Open = (decimal)c + 0.5m, High = (decimal)c + 1, Low = (decimal)c - 1, Close = (decimal)c,
            }).Reverse().ToArray();
            var settings = new Dictionary<string, object>
            {
                { "FastPeriod", 1 }, { "FastMAType", MovingAverageType.Simple }, { "SlowPeriod", 2 }, { "SlowMAType", MovingAverageType.Simple },
            };

            return new BackTestDataSource().Build(new ApiMarketInformationDTO { PriceDecimalPlaces = 2, BetPer = betPer }, bars,
                new TradingSystemAdapter(typeof(MovingAveragesCrossSystem), null), settings, 10m, 1000m);
        }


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

        [Fact]
        public void EquityMovesOnlyWhereATradeFillsAtTheNextOpenAndBetPerScalesIt()
        {
            // Closes 3 2 1 2 3 2 1: the close crosses its 2-bar average upwards on the 4th bar and downwards on the 6th.
            var run = Run(null, 3, 2, 1, 2, 3, 2, 1);
            var trades = run.Trades;

            Assert.Equal(new[] { 5, 6, 7, 8, 9, 10, 11 }, trades.Select(t => t.Date.Day));
            Assert.Equal(TradeActions.OpenBuy, trades[3].TradeActions);
            Assert.Equal(TradeActions.OpenSell | TradeActions.CloseBuy, trades[5].TradeActions);

            // A signal fills at the next bar's open (close + 0.5); bars without one carry the last fill forward.
            Assert.Equal(new[] { 0m, 0m, 0m, 3.5m, 3.5m, 1.5m, 1.5m }, trades.Select(t => t.Price));

            // Only the closing fill has a P/L: the long's 2.0 fall times the amount 10; the curve starts at the starting cash,
            // stays flat elsewhere and ends where the result's ending cash says.
            Assert.Equal(new decimal?[] { null, null, null, null, null, -20m, null }, trades.Select(t => t.Pnl));
            Assert.Equal(new[] { 1000m, 1000m, 1000m, 1000m, 1000m, 980m, 980m }, trades.Select(t => t.EquityCurve));
            Assert.Equal(1000m, run.StartingCash);
            Assert.Equal(980m, run.EndingCash);

            // A market quoted per 10 divides the price move by its BetPer before the amount applies.
            var perTen = Run(10m, 3, 2, 1, 2, 3, 2, 1);
            Assert.Equal(-2m, perTen.Trades[5].Pnl);
            Assert.Equal(998m, perTen.EndingCash);
        }

        [Fact]
        public void WithoutBarsTheCurveIsEmptyAndCashUnchanged()
        {
            var run = Run(null);

            Assert.Empty(run.Trades);
            Assert.Equal(run.StartingCash, run.EndingCash);
        }
    }
}
