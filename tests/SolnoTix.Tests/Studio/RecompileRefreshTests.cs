using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Services.Core;
using GALVENO.Services.Logging;
using LightInject;
using Microsoft.Practices.ServiceLocation;
using SolnoTix.Algo.Core.Adapters;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Charts.Services.Indicators.Implementations;
using Xunit;

namespace SolnoTix.Tests.Studio
{
    /// <summary>
    /// A recompiled indicator on an open chart: the runner rebuilds every instance of its type from
    /// the new adapter and keeps the values the user gave the parameters.
    /// </summary>
    public class RecompileRefreshTests
    {
        [Fact]
        public void RefreshKeepsTheParameterValuesOfTheIndicatorsOnTheChart()
        {
            // The adapters look up the chart translations through the locator; without one they
            // keep the attribute texts.
            var container = new ServiceContainer();
            container.Register<IChartLocalizationRegistry>(factory => null);
            ServiceLocator.SetLocatorProvider(() => new LightInjectServiceLocator(container));
            var runner = new IndicatorRunner(new NullLogger(), (id, algorithm) => new IndicatorAdapter(id, algorithm, null));
            runner.Initialize(new NullMarketUtility(), new NullTradingUtility());
            var added = runner.Add(Guid.NewGuid(), typeof(MovingAverageSimpleIndicator).AssemblyQualifiedName,
                new Dictionary<string, object> { { "Period", 3 } });

            // The compiled type's adapter, as the studio publishes it after a compile.
            var refreshed = runner.Refresh(new IndicatorAdapter(typeof(MovingAverageSimpleIndicator), null)).Single();

            Assert.Equal(added.Id, refreshed.Id);
            Assert.Equal(3, refreshed.Parameters.Single(p => p.PropertyName == "Period").Value);
        }
    }
}
