using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Services.Core;
using GALVENO.Services.Logging;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using LightInject;
using Microsoft.Practices.ServiceLocation;
using SolnoTix.Algo.Core.Adapters;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Charts.Services.Indicators.Implementations;
using Xunit;

namespace SolnoTix.Tests.Charts
{
    /// <summary>
    /// 018's indicator runner joining an 008 indicator to the chart's bars, with the adapter the
    /// module registers for it.
    /// </summary>
    public class IndicatorRunnerTests
    {
        /// <summary>The chart's bar list: index 0 is the newest bar.</summary>
        private static List<IDataBar> NewestFirst(params decimal[] oldestToNewest) =>
            oldestToNewest.Select((c, i) => (IDataBar)new PriceBar
            {
                Date = new DateTime(2024, 1, 1).AddMinutes(i),
                Open = c, High = c + 1, Low = c - 1, Close = c
            }).Reverse().ToList();

        private static IndicatorRunner CreateRunner()
        {
            // The adapters look up the chart translations through the locator; without one they
            // keep the attribute texts.
            var container = new ServiceContainer();
            container.Register<IChartLocalizationRegistry>(factory => null);
            ServiceLocator.SetLocatorProvider(() => new LightInjectServiceLocator(container));

            var runner = new IndicatorRunner(new NullLogger(), (id, algorithm) => new IndicatorAdapter(id, algorithm, null));
            runner.Initialize(new NullMarketUtility(), new NullTradingUtility());
            return runner;
        }

        [Fact]
        public void SimpleMovingAverageIsCalculatedOverTheGivenBars()
        {
            var runner = CreateRunner();
            var bars = NewestFirst(1, 2, 3, 4, 5, 6);
            runner.RecalculateAll(bars);

            var adapter = runner.Add(Guid.NewGuid(), typeof(MovingAverageSimpleIndicator).AssemblyQualifiedName,
                new Dictionary<string, object> { { "Period", 3 } });
            var result = ((MovingAverageSimpleIndicator)adapter.Algorithm).Result;

            Assert.Equal(5.0, result[0], 6);
            Assert.Equal(2.0, result[3], 6);
            Assert.True(double.IsNaN(result[4]));

            // A new bar in front of the same bars: the old values move back one place and only
            // the new ones are calculated.
            bars.Insert(0, NewestFirst(10)[0]);
            runner.Recalculate(bars, false);
            Assert.Equal(7.0, result[0], 6);
            Assert.Equal(5.0, result[1], 6);
            Assert.Equal(2.0, result[4], 6);
        }

        [Fact]
        public void UpdateDropsTheReplacedIndicatorsSeriesSoNewBarsNoLongerMoveThem()
        {
            var runner = CreateRunner();
            var bars = NewestFirst(1, 2, 3, 4, 5, 6);
            runner.RecalculateAll(bars);
            var adapter = runner.Add(Guid.NewGuid(), typeof(MovingAverageSimpleIndicator).AssemblyQualifiedName,
                new Dictionary<string, object> { { "Period", 3 } });
            var replaced = ((MovingAverageSimpleIndicator)adapter.Algorithm).Result;

            var updated = runner.Update(adapter.Id, new Dictionary<string, object> { { "Period", 2 } });

            // A new bar shifts only the series of the indicators the runner still holds.
            bars.Insert(0, NewestFirst(10)[0]);
            runner.Recalculate(bars, false);
            Assert.Equal(8.0, ((MovingAverageSimpleIndicator)updated.Algorithm).Result[0], 6);
            Assert.Equal(5.0, replaced[0], 6);
        }
    }
}
