using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALVENO.Services.Core;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using IxneDor.Helpers;
using LightInject;
using Microsoft.Practices.ServiceLocation;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core.Adapters;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Data.TradingSystems;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using SolnoTix.Charts.Services.Indicators.Implementations;
using SolnoTix.Services.DataObjects;
using SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Xunit;

namespace SolnoTix.Tests.Terminal
{
    /// <summary>
    /// The back tester's step that builds today: a trading system of 008 run over bars, its trading outputs
    /// read as TradingSystemAdapter reads them (a TradingAdapter per [Trading] property; the adapter itself
    /// needs the service locator for its localization), then one SimulatedTrade per bar as
    /// BackTestDataSource.ComputeTrades builds them; the gain or loss of each position as BackTestDataSource.Build
    /// gives it for both kinds of system; and the report file as the back-test dialog saves it. EquityCurveViewModel
    /// and BackTestViewModel build but do not load under Mono (their base ViewModelBase has PresentationCore types
    /// in its signatures).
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

        [Fact]
        public void TradesListShowsTheTradeTypeOfABarWithASignal()
        {
            // The row takes the event aggregator from the service locator; texts are their keys.
            var container = new ServiceContainer();
            container.RegisterInstance<Prism.Events.IEventAggregator>(new Prism.Events.EventAggregator());
            ServiceLocator.SetLocatorProvider(() => new LightInjectServiceLocator(container));
            var provider = Stand<IxneDor.Interfaces.Localization.ILocalizationProvider>.Make(call => call.InArgs[0]?.ToString());
            var localization = Stand<IxneDor.Interfaces.Localization.ILocalizationRegistry>.Make(call => provider);

            // The short cross bar (index 1) closes a long.
            var row = new SimulatedTradeDataRow(localization, BackTest(new double[] { 3, 2, 1, 2, 3, 2, 1 })[1]);

            Assert.Equal("Long", row.TradeType);
        }

        /// <summary>
        /// BackTestDataSource.Build over the closes (oldest first; each bar opens 0.5 above its close), amount 10,
        /// starting cash 1000; returns the trades that closed a position, and the result.
        /// </summary>
        private static SimulatedTrade[] Run(Type system, Dictionary<string, object> settings, out BackTestResult run, params double[] closes)
        {
            // The adapters look up the chart translations through the locator; without one they keep the attribute texts.
            var container = new ServiceContainer();
            container.Register<IChartLocalizationRegistry>(factory => null);
            ServiceLocator.SetLocatorProvider(() => new LightInjectServiceLocator(container));
            var bars = closes.Select((c, i) => (IDataBar)new PriceBar
            {
                Date = Day.AddDays(i), Open = (decimal)c + 0.5m, High = (decimal)c + 1, Low = (decimal)c - 1, Close = (decimal)c,
            }).Reverse().ToArray();

            run = new BackTestDataSource().Build(new ApiMarketInformationDTO { PriceDecimalPlaces = 2 }, bars, new TradingSystemAdapter(system, null), settings, 10m, 1000m);
            return run.Trades.Where(t => t.Pnl != null).ToArray();
        }

        [Fact]
        public void AlwaysInTheMarketLongGainsTheRiseAndShortLosesIt()
        {
            var settings = new Dictionary<string, object>
            {
                { "FastPeriod", 1 }, { "FastMAType", MovingAverageType.Simple }, { "SlowPeriod", 2 }, { "SlowMAType", MovingAverageType.Simple },
            };

            // Long from the open after the rise begins (4.5) to the open after it ends (6.5); the short then
            // opened at 6.5 is closed at 7.5 when the price turns up again.
            var closed = Run(typeof(MovingAveragesCrossSystem), settings, out var run, 3, 2, 1, 2, 4, 6, 8, 7, 6, 5, 6, 7);

            Assert.Equal(new[] { TradeType.Long, TradeType.Short }, closed.Select(t => t.TradeType).ToArray());
            Assert.Equal(new decimal?[] { 20m, -10m }, closed.Select(t => t.Pnl));
            Assert.Equal(1010m, run.EndingCash);
        }

        [Fact]
        public void NotAlwaysInTheMarketCountsEachPositionAtItsExit()
        {
            var settings = new Dictionary<string, object> { { "Period", 2 }, { "MAType", MovingAverageType.Simple } };

            // The disparity to the 2-bar average leaves the oversold level (long in at 100.1), falls through zero (long
            // out at 100.3), leaves the overbought level (short in at 101.5) and rises through zero (short out at 102).
            var closed = Run(typeof(DisparityIndexReversalSystem), settings, out var run,
                100, 100, 99, 99.2, 99.6, 100, 99.8, 99.8, 101, 101.2, 101, 101.4, 101.5);

            Assert.Equal(new[] { TradeType.Long, TradeType.Short }, closed.Select(t => t.TradeType).ToArray());
            Assert.Equal(new decimal?[] { 2m, -5m }, closed.Select(t => t.Pnl));
            Assert.Equal(997m, run.EndingCash);
        }

        [Fact]
        public void ReportSavedOverALongerFileStillOpens()
        {
            var path = Path.GetTempFileName();
            try
            {
                // A longer report saved before; then the new one, as BackTestViewModel.OnSubmitCommand writes it (the
                // view model itself does not load under Mono).
                foreach (var rows in new[] { 500, 1 })
                {
                    var workbook = new Workbook();
                    var sheet = workbook.Worksheets.Add();
                    for (var row = 0; row < rows; row++)
                    {
                        sheet.Cells[row, 0].SetValue(rows == 1 ? "New" : "Old");
                    }

                    using (var stream = File.Create(path))
                    {
                        new XlsxFormatProvider().Export(workbook, stream);
                    }
                }

                // Unpacked through its central directory at the end of the file, as Excel reads it.
                System.IO.Compression.ZipFile.ExtractToDirectory(path, path + ".d");
                var strings = File.ReadAllText(Path.Combine(path + ".d", "xl", "sharedStrings.xml"));
                Assert.Contains("New", strings);
                Assert.DoesNotContain("Old", strings);
            }
            finally
            {
                File.Delete(path);
                Directory.Delete(path + ".d", true);
            }
        }
    }
}
