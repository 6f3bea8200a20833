/*
 * Provides the shared compile, publish and display flow for indicators and trading systems. User
 * packages are compiled through the compiler service, with status text for start and for success
 * or failure published on the event aggregator. System packages skip compilation and get their
 * adapter from the subclass's CreateAdapter. A successful compile refreshes every open chart view
 * model found through the docking service, and Display adds the adapter to the chart for a series,
 * opening that chart if it is not already open.
 */
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.UI.Business.Events;
using SolnoTix.Algo.Core.Adapters;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Helpers;
using SolnoTix.Charts.Services.CodeRepository;
using CydaFen.DeveloperModule.Business.CodeRepository;
using CydaFen.DeveloperModule.Business.Compilation;
using CydaFen.DeveloperModule.Business.Docking;
using CydaFen.DeveloperModule.ViewModels.InstrumentChart;
using Prism.Events;

namespace CydaFen.DeveloperModule.Business.Indicators
{
    public abstract class AlgoManagerBase : IAlgoManager
    {
        /// <summary>
        /// These are localization keys looked up exactly as written, so each must match a resource
        /// key character for character.
        /// </summary>
        internal const string MessageCompilationStarted = "IndicatorManager_CompilationStarted";
        internal const string MessageCompilationFailed = "IndicatorManager_CompilationFalied";
        internal const string MessageCompilationSucceeded = "IndicatorManager_CompilationSucceeded";

        private readonly IEventAggregator _aggregator;
        private readonly ILocalizationRegistry _localizationRegistry;
        private readonly IStudioDockingService _dockingService;
        private readonly ICodePackageRepository _packageRepository;
        private readonly ICompilerService _remoteService;

        protected AlgoManagerBase(IEventAggregator aggregator, ILocalizationRegistry localizationRegistry, IStudioDockingService dockingService, ICompilerService remoteService, ICodePackageRepository packageRepository)
        {
            _dockingService = dockingService;
            _packageRepository = packageRepository;
            _aggregator = aggregator;
            _localizationRegistry = localizationRegistry;
            _remoteService = remoteService;
        }

        public void Compile(ICodePackage package)
        {
            // System packages are never compiled here; the call does nothing for them.
            if (package.IsSystem)
                return;

            var adapter = CompileInt(package);

            if (adapter == null)
                return;

            var updated = new[] { adapter };
            // Every open IDataChartViewModel is handed the new adapter in a one-element array. A
            // failed compile returns earlier and refreshes nothing.
            _dockingService.FindModels<IDataChartViewModel>().Foreach(e => e.Refresh(updated));
        }

        public void Publish(ICodePackage package)
        {
            // Publishing runs before the flag is set and the package is saved, so an exception
            // from it leaves the package unmarked and unsaved.
            _remoteService.Publish(package);
            package.IsPublished = true;
            _packageRepository.Save(package);
        }

        public void Display(ICodePackage package, QuoteStorage.DataSeries series)
        {
            var adapter = package.IsSystem ? CreateAdapter(package) : CompileInt(package);

            if (adapter == null)
                return;

            // OpenChart reuses an existing chart for this series when one is open, so the adapter
            // may land on a chart that is already showing.
            _dockingService.OpenChart(series).Add(adapter);
        }

        protected abstract IAlgorithmAdapter CreateAdapter(ICodePackage package);

        /// <summary>
        /// Publishes the start message, compiles, then publishes the failed message when the
        /// compiler returns null and the succeeded message otherwise. Callers treat null as failure
        /// and stop.
        /// </summary>
        private IAlgorithmAdapter CompileInt(ICodePackage package)
        {
            ShowStatus(MessageCompilationStarted);
            var adapter = _remoteService.Compile(package);
            ShowStatus(adapter == null ? MessageCompilationFailed : MessageCompilationSucceeded);
            return adapter;
        }

        /// <summary>
        /// Status text reaches listeners only through StatusChangedEvent on the aggregator.
        /// </summary>
        void ShowStatus(string key) => _aggregator.GetEvent<StatusChangedEvent>().Publish(GetString(key));

        string GetString(string key) => _localizationRegistry.CurrentProvider.GetString(key, false);
    }
}
