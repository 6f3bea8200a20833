using System;
using System.Linq;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using IxneDor.Helpers;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core.Adapters;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Data.TradingSystems;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using SolnoTix.Charts.Services.Indicators.Implementations;
using SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest;
using Xunit;

namespace SolnoTix.Tests.Terminal
{
    /// <summary>
    /// The back tester's step that builds today: a trading system of 008 run over bars, its trading outputs
    /// read as TradingSystemAdapter reads them (a TradingAdapter per [Trading] property; the adapter itself
    /// needs the service locator for its localization), then one SimulatedTrade per bar as
    /// BackTestDataSource.ComputeTrades builds them. BackTestDataSource (prices, P/L, equity) and
    /// MetricsCollection wait for IMarket and ApiMarketInformationDTO (014); EquityCurveViewModel builds but
    /// does not load under Mono (its base ViewModelBase has PresentationCore types in its signatures).
    /// </summary>
    public class ViewModelsBackTestTests
    {
        private static readonly DateTime Day = new DateTime(2026, 1, 5);

        /// <summary>
        /// Runs the moving averages cross (fast = close, slow = SMA of 2) over the closes, oldest first,
        /// and returns one simulated trade per bar, newest bar (index 0) first.
        /// </summary>
        internal static SimulatedTrade[] BackTest(double[] closesOldestFirst)
        {
            var bars = closesOldestFirst.Select((c, i) => (IDataBar)new PriceBar
            {
                Date = Day.AddDays(i), Open = (decimal)c + 0.5m, High = (decimal)c + 1, Low = (decimal)c - 1, Close = (decimal)c,
            }).Reverse().ToList();
            var series = new SeriesManager { Bars = bars };
            var utility = AllUtility.Create(series, new NullMarketUtility(), new NullTradingUtility());
            var system = (MovingAveragesCrossSystem)new AlgorithmFactory(series, null, utility).Create(typeof(MovingAveragesCrossSystem));
            system.FastPeriod = 1;
            system.FastMAType = MovingAverageType.Simple;
            system.SlowPeriod = 2;
            system.SlowMAType = MovingAverageType.Simple;
            system.Initialize();
            for (var i = bars.Count - 1; i >= 0; i--)
            {
                system.Calculate(i);
            }

            var trades = system.GetType().GetPropertyObject<TradingAttribute, ITrading>(p => new TradingAdapter(system, p));
            return bars.OfType<PriceBar>().Select((bar, i) => new SimulatedTrade(bar, trades, system as INotAlwaysInTheMarket, i)).ToArray();
        }

        [Fact]
        public void TradingSystemSignalsBecomeOneSimulatedTradePerBar()
        {
            // Long cross on bar index 3 (close 2), short cross on index 1 (close 2), as in IndicatorTests.
            var trades = BackTest(new double[] { 3, 2, 1, 2, 3, 2, 1 });

            Assert.Equal(7, trades.Length);
            Assert.Equal(TradeActions.OpenBuy, trades[3].TradeActions & TradeActions.OpenBuy);
            Assert.Equal(TradeActions.OpenSell, trades[1].TradeActions & TradeActions.OpenSell);
            Assert.Equal(Day.AddDays(3), trades[3].Date);
            Assert.Equal(2m, trades[3].Price);

            // Without exit signals an open buy closes a short and an open sell closes a long.
            Assert.Equal(TradeType.Short, trades[3].TradeType);
            Assert.Equal(TradeType.Long, trades[1].TradeType);

            // Bars without a signal keep no price.
            foreach (var quiet in new[] { 0, 2, 4, 5, 6 })
            {
                Assert.Equal(TradeActions.None, trades[quiet].TradeActions);
                Assert.Equal(0m, trades[quiet].Price);
            }
        }
    }
}
