/*
 * Hosts the indicator and trading system managers in a separate AppDomain and routes compile and
 * publish requests for code packages to the manager matching the package type. Initialize creates
 * the domain, loads the algorithm assemblies into it and creates both managers there, seeding them
 * with the known adapters. After more than 30 successful in-memory compilations the domain is
 * unloaded and rebuilt, with each manager's state saved beforehand and restored afterwards;
 * ReInitialize does the same on demand. Each compile result is published through the event
 * aggregator.
 */
using System;
using System.IO;
using System.Linq;
using IxneDor.Business.Events;
using CydaFen.DeveloperModule.Business.Remoting.Indicators;
using CydaFen.DeveloperModule.Business.Remoting.Indicators.DTO;
using SolnoTix.Algo;
using CompilationResults = SolnoTix.Algo.Core.CompilationResults;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Data;
using SolnoTix.Charts.Services.CodeRepository;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using Microsoft.Practices.Prism.Events;

namespace CydaFen.DeveloperModule.Business.Remoting
{
    public class RemoteService : IRemoteService
    {
        #region FIELDS

        /// <summary>
        /// Successful in-memory compilations since the domain was last created; reset to zero on
        /// every rebuild.
        /// </summary>
        private int _compilationCount;
        /// <summary>
        /// Domain holding the managers and the assemblies loaded or compiled into it; replaced on
        /// every rebuild.
        /// </summary>
        private AppDomain _domain;
        /// <summary>
        /// Both managers are created inside _domain and replaced on every rebuild, so references
        /// handed out earlier by the getters point into the unloaded domain.
        /// </summary>
        private IIndicatorManager _indicatorManager;
        private ITradingSystemManager _tradingSystemManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IIndicatorCategorizer _indicatorRepository;
        private readonly ITradingSystemCategorizer _tradingSystemRepository;
        private readonly IAlgorithmRepository _objectRepository;

        #endregion

        #region CONSTRUCTORS

        public RemoteService(IEventAggregator eventAggregator,
            IIndicatorCategorizer indicatorRepository,
            ITradingSystemCategorizer tradingSystemRepository,
            IAlgorithmRepository objectRepository)
        {
            if (eventAggregator == null)
            {
                throw new ArgumentNullException(nameof(eventAggregator));
            }

            _eventAggregator = eventAggregator;
            _indicatorRepository = indicatorRepository;
            _tradingSystemRepository = tradingSystemRepository;
            _objectRepository = objectRepository;

            // Initialize runs here, so the domain and both managers exist as soon as the service
            // is constructed.
            Initialize();
        }

        #endregion

        public IIndicatorManager GetIndicatorManager()
        {
            return _indicatorManager;
        }

        public ITradingSystemManager GetTradingSystemManager()
        {
            return _tradingSystemManager;
        }

        public void ReInitialize()
        {
            // State must be read before the unload, because the managers live in the domain about
            // to be dropped.
            var indicatorsState = _indicatorManager.GetState();
            var tradingSystemsState = _tradingSystemManager.GetState();

            // The old domain is unloaded here, as in ReloadDomain.
            AppDomain.Unload(_domain);
            _domain = null;
            _compilationCount = 0;
            Initialize();

            // The saved states are held by this service, so they outlive the old domain and seed
            // the managers Initialize just created.
            _indicatorManager.RestoreState(indicatorsState);
            _tradingSystemManager.RestoreState(tradingSystemsState);
        }

        public IAlgorithmAdapter Compile(CodePackage package)
        {
            // A failed compilation returns null, but its results are still published.
            var res = CompilePackage(package);
            IAlgorithmAdapter version = null;

            if (res.IsSuccess)
            {
                version = GetManager(package).CreateAdapter(res);
            }

            _eventAggregator.GetEvent<PublishEvent>()
                .Publish(new PublishEventArgs(res, package));

            return version;
        }

        /// <summary>
        /// Compiles in memory first to check the code; only on success is the package compiled
        /// again to a dll in the publish folder, named from its IdText, then marked published and
        /// saved.
        /// </summary>
        public CompilationResults Publish(CodePackage package)
        {
            var result = CompilePackage(package);
            _eventAggregator.GetEvent<PublishEvent>()
                .Publish(new PublishEventArgs(result, package));

            if (!result.IsSuccess)
            {
                return result;
            }

            var parameters = CompilationParameters.Create(package);
            parameters.GenerateInMemory = false;
            parameters.OutputAssembly = Path.Combine(
                _objectRepository.GetPublishFolder(package.Type),
                package.IdText + ".dll");

            GetManager(package).Publish(parameters);
            package.IsPublished = true;
            package.Save();
            return result;
        }

        #region PRIVATE METHODS

        private CompilationResults CompilePackage(CodePackage package)
        {
            // Checked before compiling: after 31 successes the count is 31, so the 32nd compile
            // first rebuilds the domain and starts again from 0.
            if (_compilationCount > 30)
            {
                ReloadDomain();
            }

            var parameters = CompilationParameters.Create(package);
            parameters.GenerateInMemory = true;
            // In-memory output is named by the package IdText rather than a file path.
            parameters.OutputAssembly = package.IdText;

            var res = GetManager(package).Compile(parameters);
            // Only successes count, so failed compilations never move the count toward a rebuild.
            if (res.IsSuccess)
            {
                _compilationCount++;
            }
            return res;
        }

        private IAlgorithmManager GetManager(CodePackage package)
        {
            // Any package type other than Indicator goes to the trading system manager.
            return package.Type == PackageType.Indicator
                ? GetIndicatorManager()
                : GetTradingSystemManager();
        }

        private void ReloadDomain()
        {
            var indicatorsState = _indicatorManager.GetState();
            var tradingSystemsState = _tradingSystemManager.GetState();

            AppDomain.Unload(_domain);
            _domain = null;
            _compilationCount = 0;
            Initialize();

            _indicatorManager.RestoreState(indicatorsState);
            _tradingSystemManager.RestoreState(tradingSystemsState);
        }

        private void Initialize()
        {
            _domain = AppDomain.CreateDomain("Remote Domain");

            // Assemblies are loaded into the new domain before the managers are created in it.
            LoadAssemblies();

            _indicatorManager = CreateService<IIndicatorManager>(typeof(IndicatorManager));
            // Every known adapter from the repositories, across all categories, is wrapped in a
            // DTO before being assigned to the manager.
            _indicatorManager.Indicators = _indicatorRepository.GetObjects(ItemCategory.All)
                .Select<IIndicatorAdapter, IIndicatorAdapter>(e => new IndicatorAdapterDto(e))
                .ToArray();

            _tradingSystemManager = CreateService<ITradingSystemManager>(typeof(TradingSystemManager));
            _tradingSystemManager.TradingSystems = _tradingSystemRepository.GetObjects(ItemCategory.All)
                .Select<ITradingSystemAdapter, ITradingSystemAdapter>(e => new TradingSystemAdapterDto(e))
                .ToArray();
        }

        private void LoadAssemblies()
        {
            // The assembly defining Algorithm is loaded first; then a RemoteLoader created inside
            // the domain loads, by file path, the assembly of each indicator and trading system
            // type the repository lists.
            _domain.Load(typeof(Algorithm).Assembly.FullName);
            var loader = CreateService<RemoteLoader>();

            var assemblies = _objectRepository.Indicators.Concat(_objectRepository.TradingSystems);
            foreach (var type in assemblies)
            {
                loader.LoadAssembly(type.Assembly.Location);
            }
        }

        private T CreateService<T>()
        {
            return CreateService<T>(typeof(T));
        }

        private T CreateService<T>(Type type)
        {
            // Creates the object inside _domain; for a MarshalByRefObject type the result is a
            // proxy into that domain, while other serializable types come back as a copy.
            return (T)_domain.CreateInstanceAndUnwrap(type.Assembly.FullName, type.FullName);
        }

        #endregion
    }
}
