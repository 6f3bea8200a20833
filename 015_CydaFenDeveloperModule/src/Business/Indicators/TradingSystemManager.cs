/*
 * Trading-system counterpart of IndicatorManager. The base class drives compile, publish and
 * display, and this class builds TradingSystemAdapter instances for system trading systems found
 * by package id.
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
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace CydaFen.DeveloperModule.Business.Indicators
{
    public class TradingSystemManager : AlgoManagerBase, ITradingSystemManager
    {
        readonly IAlgorithmRepository _repository;
        readonly IChartLocalizationRegistry _chartLocalizationRegistry;
        public TradingSystemManager(ICompilerService remoteService, IStudioDockingService dockingService, IAlgorithmRepository repository, IEventAggregator aggregator, ILocalizationRegistry localizationRegistry, IChartLocalizationRegistry chartLocalizationRegistry, ICodePackageRepository packageRepository) : base(aggregator, localizationRegistry, dockingService, remoteService, packageRepository)
        {
            // These two are stored without null checks, so a null argument is noticed only when
            // CreateAdapter uses it.
            _repository = repository;
            _chartLocalizationRegistry = chartLocalizationRegistry;
        }

        protected override IAlgorithmAdapter CreateAdapter(ICodePackage package)
        {
            // Called from the base Display for packages marked IsSystem. The lookup searches
            // SystemTradingSystems rather than the system indicators.
            return new TradingSystemAdapter(_repository.SystemTradingSystems.FindAlgorithm(package.Id), _chartLocalizationRegistry);
        }
    }
}
