using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using GALVENO.Services.Time;
using IxneDor.Algo.Interfaces;
using IxneDor.Interfaces;
using IxneDor.Logging;
using Prism.Events;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets.PriceSubscription;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Tests.Shell;
using SolnoTix.UI.Business.BarData;
using Xunit;

namespace SolnoTix.Tests.UI
{
    /// <summary>
    /// The live minute series of a chart: the server's bars, then a new bar opened when a tick
    /// crosses the period boundary, or ticks folded into the server's current bar. The tracker and its timer are
    /// internal to the library (DataSeriesService makes them), so they are built by reflection, as is the
    /// chart's model tracker, which hands the chart model's bars on to the chart.
    /// </summary>
    public class BarSeriesTrackerTests
    {
        private static DateTime Utc(int hour, int minute, int second = 0)
        {
            return new DateTime(2024, 1, 2, hour, minute, second, DateTimeKind.Utc);
        }

        [Fact]
        public void ATickPastTheMinuteBoundaryOpensANewBarThatLaterTicksUpdate()
        {
            var bars = Track(Tick(10, 2, 5, 11.5m), Tick(10, 2, 30, 11m), Tick(10, 2, 50, 11.8m));

            Assert.Equal(new[] { Utc(10, 2), Utc(10, 1), Utc(10, 0) }, bars.Select(b => b.Date).ToArray());
            Assert.Equal((11.5m, 11.8m, 11m, 11.8m), (bars[0].Open, bars[0].High, bars[0].Low, bars[0].Close));
            // The server's last bar is left as it came.
            Assert.Equal((12m, 12.5m, 10.5m, 11m), (bars[1].Open, bars[1].High, bars[1].Low, bars[1].Close));
            // Heikin-Ashi opens run from the oldest bar: its own open, then the midpoint of the
            // previous bar's HaOpen and HaClose.
            Assert.Equal(10m, bars[2].HaOpen);
            Assert.Equal((bars[2].HaOpen + bars[2].HaClose) / 2, bars[1].HaOpen);
            Assert.Equal((bars[1].HaOpen + bars[1].HaClose) / 2, bars[0].HaOpen);
        }

        [Fact]
        public void ATickWithinTheLastServerBarsMinuteIsFoldedIntoThatBar()
        {
            var bars = Track(Tick(10, 1, 40, 13m), Tick(10, 1, 50, 10m));

            Assert.Equal(new[] { Utc(10, 1), Utc(10, 0) }, bars.Select(b => b.Date).ToArray());
            Assert.Equal((12m, 13m, 10m, 10m), (bars[0].Open, bars[0].High, bars[0].Low, bars[0].Close));
        }

        [Fact]
        public void AChartLeavingAMarketReleasesItsPriceFeedOnceNoOtherPeriodOfThatMarketIsShown()
        {
            // The charts are WPF view models: they load in the start chain's launcher.
            var output = StartChainTests.Launch("ChartFeeds", "new SolnoTix.Tests.UI.BarSeriesTrackerTests.Feeds().Run()", string.Empty);
            Assert.True(output == StartChainTests.End, output);
        }

        [Fact]
        public void AClosedChartsModelTrackerLetsGoOfTheModelsBars()
        {
            var output = StartChainTests.Launch("ChartTrackerDispose", "new SolnoTix.Tests.UI.BarSeriesTrackerTests.Feeds().RunTracker()", string.Empty);
            Assert.True(output == StartChainTests.End, output);
        }

        /// <summary>
        /// Two charts of market 7 on the live series service, or a chart's model tracker, in the
        /// launcher's process; it gives the failure, if any.
        /// </summary>
        public sealed class Feeds
        {
            public string Run()
            {
                StartChainTests.LoadWpf();
                try
                {
                    // Only now may a method that names WPF types be compiled.
                    this.MoveBothChartsToAnotherMarket();
                    return string.Empty;
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            }

            public string RunTracker()
            {
                StartChainTests.LoadWpf();
                try
                {
                    this.DisposeTheTrackerAndAddABar();
                    return string.Empty;
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void DisposeTheTrackerAndAddABar()
            {
                // The chart's bootstrapper makes the tracker with the chart's own aggregator and services;
                // the chart's container disposes it when the chart closes.
                var bars = new System.Collections.ObjectModel.ObservableCollection<IDataBar>();
                var layers = new SolnoTix.UI.ViewModels.InstrumentChart.ChildModels.LayersCollection(null);
                var model = Stand<IInstrumentChartViewModel>.Make(call => call.MethodName == "get_Bars" ? bars : call.MethodName == "get_Layers" ? (object)layers : null);
                var type = typeof(IInstrumentChartViewModel).Assembly.GetType("SolnoTix.Charts.Services.ModelTracker");
                var tracker = (IDisposable)Create(type, type.GetConstructors()[0].GetParameters()
                    .Select(p => p.ParameterType == typeof(IEventAggregator) ? new EventAggregator() : Answer(p.ParameterType, call => null)).ToArray());
                ((IModelTracker)tracker).Initialize(model);

                tracker.Dispose();
                bars.Add(new IxneDor.Algo.PriceBar());
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void MoveBothChartsToAnotherMarket()
            {
                // The service takes its events on the UI thread, as the shell's aggregator gives them.
                System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Threading.SynchronizationContext());
                var feed = new PriceSubscriptionService(Stand<ILightStreamerQueueFacade>.Make(call => null), new EventAggregator(), Stand<ILogger>.Make(call => null));
                var history = new MarketHistoryDTO { PriceBars = new PriceBarDTO[0] };
                var service = new DataSeriesService(
                    Stand<ITradingApiService>.Make(call => call.MethodName == nameof(ITradingApiService.GetPriceBars) ? Task.FromResult(history) : null),
                    new EventAggregator(), Stand<ICommonPropertyRegistry>.Make(call => Answer(((MethodInfo)call.MethodBase).ReturnType, c => c.MethodName == "get_MaxBarsCount" ? (object)100 : null)),
                    Stand<ILogger>.Make(call => null), feed, Stand<IBarSeriesTrackerLogger>.Make(call => null), Stand<ITimeService>.Make(call => null));
                var market = new[] { 7, 7 };
                var minute = Chart(() => market[0], PeriodType.Min);
                var fiveMinutes = Chart(() => market[1], PeriodType.MinX5);
                service.GetSeries(minute);
                service.GetSeries(fiveMinutes);

                // The minute chart moves to market 8; the five-minute chart still shows market 7.
                market[0] = 8;
                service.GetSeries(minute);
                Assert.Equal(new[] { 7, 8 }, feed.GetSubscriptions().Select(e => e.MarketId).OrderBy(e => e).ToArray());

                // Now nothing shows market 7, and its feed is released.
                market[1] = 8;
                service.GetSeries(fiveMinutes);
                Assert.Equal(new[] { 8 }, feed.GetSubscriptions().Select(e => e.MarketId).ToArray());
                service.Unsubscribe(minute);
            }

            private static IInstrumentChartViewModel Chart(Func<int> marketId, PeriodType period)
            {
                var market = Stand<IMarket>.Make(call => call.MethodName == "get_MarketId" ? (object)marketId() : null);
                return Stand<IInstrumentChartViewModel>.Make(call =>
                    call.MethodName == "get_Market" ? market : call.MethodName == "get_Period" ? (object)period : null);
            }
        }

        /// <summary>
        /// A stand of the asked interface answered by the given function.
        /// </summary>
        private static object Answer(Type type, Func<IMethodCallMessage, object> answer)
        {
            return typeof(Stand<>).MakeGenericType(type).GetMethod("Make", BindingFlags.Static | BindingFlags.Public).Invoke(null, new object[] { answer });
        }

        private static PriceDTO Tick(int hour, int minute, int second, decimal bid)
        {
            return new PriceDTO { MarketId = 7, TickDate = Utc(hour, minute, second), Bid = bid, Offer = bid + 0.2m };
        }

        /// <summary>
        /// A bid minute tracker of market 7 whose server holds bars at 10:00 and 10:01, fed the
        /// ticks after its first load.
        /// </summary>
        private static IPriceBar[] Track(params PriceDTO[] ticks)
        {
            var history = new MarketHistoryDTO
            {
                PriceBars = new[]
                {
                    new PriceBarDTO(Utc(10, 0), 10m, 12m, 13m, 9m),
                    new PriceBarDTO(Utc(10, 1), 12m, 11m, 12.5m, 10.5m),
                }
            };
            var api = Stand<ITradingApiService>.Make(call => call.MethodName == nameof(ITradingApiService.GetPriceBars) ? Task.FromResult(history) : null);
            var library = typeof(DataSeriesService).Assembly;
            var timer = Create(library.GetType("SolnoTix.UI.Business.BarData.BarSeriesTrackerTimer"), PeriodType.Min);
            var tracker = (IDisposable)Create(library.GetType("SolnoTix.UI.Business.BarData.BarSeriesTracker"),
                api, new EventAggregator(), 7, PeriodType.Min, PriceType.Bid, 100,
                Stand<ILogger>.Make(call => null), timer, Stand<ITimeService>.Make(call => null));
            try
            {
                Invoke(tracker, "Start");
                foreach (var tick in ticks)
                {
                    Invoke(tracker, "Update", tick);
                }

                return ((IDataBar[])Invoke(tracker, "GetSeries")).Cast<IPriceBar>().ToArray();
            }
            finally
            {
                tracker.Dispose();
            }
        }

        private static object Create(Type type, params object[] args)
        {
            return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        }

        private static object Invoke(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method).Invoke(target, args);
        }
    }
}
