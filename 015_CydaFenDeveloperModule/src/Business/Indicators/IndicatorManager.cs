/*
 * Indicator version of the algorithm manager. Compile, publish and display come from the base
 * class, and this class only supplies adapters for system indicators, found by package id in the
 * repository's system indicators and wrapped with the chart localization registry.
 */
using IxneDor.Interfaces.Localization;
using CydaFen.DeveloperModule.Business.CodeRepository;
using CydaFen.DeveloperModule.Business.Compilation;
using CydaFen.DeveloperModule.Business.Docking;
using SolnoTix.Algo.Core.Adapters;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Helpers;
using SolnoTix.Charts.Services.CodeRepository;
using Prism.Events;
using System;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace CydaFen.DeveloperModule.Business.Indicators
{
    public class IndicatorManager : AlgoManagerBase, IIndicatorManager
    {
        readonly IChartLocalizationRegistry _chartLocalizationRegistry;
        readonly IAlgorithmRepository _repository;

        public IndicatorManager(ICompilerService remoteService, IStudioDockingService dockingService, IAlgorithmRepository repository, IEventAggregator aggregator, ILocalizationRegistry localizationRegistry, IChartLocalizationRegistry chartLocalizationRegistry, ICodePackageRepository packageRepository)
            : base(aggregator, localizationRegistry, dockingService, remoteService, packageRepository)
        {
            // Both dependencies are checked at construction, so a missing one fails here rather
            // than on the first system package displayed.
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            if (chartLocalizationRegistry == null)
                throw new ArgumentNullException(nameof(chartLocalizationRegistry));

            _repository = repository;
            _chartLocalizationRegistry = chartLocalizationRegistry;
        }
        

        protected override IAlgorithmAdapter CreateAdapter(ICodePackage package)
        {
            // Reached only for packages marked IsSystem, through the base Display. The package id
            // must match a system indicator for the lookup to find one.
            return new IndicatorAdapter(_repository.SystemIndicators.FindAlgorithm(package.Id), _chartLocalizationRegistry);
        }
    }
}
