/*
 * Manages trading systems by wrapping a TradingSystemRunner that holds the live instances. Callers
 * add instances by type name, recalculate all of them over a list of bars and read back output
 * snapshots, while the AlgoManagerBase overrides find TradingSystem types in a compiled assembly,
 * analyse them against the known TradingSystems and build adapters. GetState and RestoreState pair
 * up so the runner's instances and the path can be rebuilt in a newly created manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IxneDor.Collections;
using IxneDor.Algo.Interfaces;
using GALVENO.Services.Logging;
using SolnoTix.Algo;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Core.Adapters;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.CodeRepository;
using SolnoTix.Charts.Services.Indicators.DTO;
using SolnoTix.Charts.Services.Indicators.Implementations;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using CydaFen.DeveloperModule.Business.Remoting.Indicators.DTO;

namespace CydaFen.DeveloperModule.Business.Remoting.Indicators
{
    public class TradingSystemManager : AlgoManagerBase, ITradingSystemManager
    {
        #region FIELDS

        /// <summary>
        /// Holds every added trading system; the public methods delegate to it.
        /// </summary>
        private readonly TradingSystemRunner _runner;

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Known trading system adapters, assigned after construction; Analyze reads this list, so
        /// it has to be set before any compilation is analysed.
        /// </summary>
        public ITradingSystemAdapter[] TradingSystems { get; set; }
        public override bool HasAlgorithm => _runner.HasAlgorithm;

        #endregion

        #region CONSTRUCTORS

        public TradingSystemManager()
        {
            // The runner is built and initialized once here, with a factory that wraps each
            // created algorithm in a TradingSystemAdapter, so later calls find it ready.
            _runner = new TradingSystemRunner(new NullLogger(), (id, algorithm) => new TradingSystemAdapter(id, algorithm, null));
            _runner.Initialize(new NullMarketUtility(null), new NullTradingUtility());
        }

        #endregion

        protected override CompilationResults Analyze(CompilationResults res, Assembly assembly)
        {
            // The analyzer takes the general adapter interface, so the known trading systems are
            // cast to IAlgorithmAdapter before being passed in with the new assembly.
            AlgoAnalyzer.AnalyzeTradingSystems(res, assembly, TradingSystems.Cast<IAlgorithmAdapter>().ToArray());
            return res;
        }

        protected override IAlgorithmAdapter CreateAdapter(Type type)
        {
            return new TradingSystemAdapterDto(new TradingSystemAdapter(type, null));
        }

        protected override Type[] GetAlgorithms(Assembly assembly)
        {
            return IxneDor.Helpers.TypeHelper.GetTypes<SolnoTix.Algo.Attributes.TradingSystemAttribute>(assembly, typeof(SolnoTix.Algo.Data.TradingSystem)).ToArray();
        }

        #region PUBLIC METHODS

        public void SetAlerts(Guid id, IAlert[] alerts)
        {
            _runner.SetAlerts(id, alerts);
        }

        public TradingSystemAdapterDto Add(Guid id, string typeName,
            IDictionary<string, object> propertyValues)
        {
            var adapter = _runner.Add(id, typeName, propertyValues);
            return new TradingSystemAdapterDto(adapter);
        }

        public TradingSystemOutputsState[] Recalculate(IList<IDataBar> bars,
            Guid[] indicatorsIds)
        {
            // Every instance in the runner is recalculated over the bars; indicatorsIds only
            // filters which outputs are returned.
            _runner.RecalculateAll(bars);
            return GetOutputsStates(indicatorsIds);
        }

        public override void Remove(Guid id)
        {
            // The id is resolved to its instance through Get, and that instance is what the runner
            // removes.
            _runner.Remove(_runner.Get(id));
        }

        public override void Remove(Guid[] list)
        {
            list.Foreach(Remove);
        }

        public TradingSystemAdapterDto Get(Guid id)
        {
            return new TradingSystemAdapterDto(_runner.Get(id));
        }

        public TradingSystemAdapterDto[] Refresh(ITradingSystemAdapter adapter)
        {
            _runner.Refresh(adapter);
            // After the refresh, one new DTO is returned for each held instance whose TypeId
            // matches the refreshed adapter's.
            return _runner.GetAllIndicators()
                .Where(e => e.TypeId == adapter.TypeId)
                .Select(e => new TradingSystemAdapterDto(e))
                .ToArray();
        }

        public TradingSystemManagerState GetState()
        {
            return new TradingSystemManagerState
            {
                Indicators = _runner.GetState(),
                Path = Path
            };
        }

        public void RestoreState(TradingSystemManagerState state)
        {
            // Path is set and the assemblies for the saved trading systems are loaded before the
            // runner restores them.
            Path = state.Path;
            LoadAssemblies(state.Indicators);
            _runner.RestoreState(state.Indicators);
        }

        private TradingSystemOutputsState[] GetOutputsStates(IEnumerable<Guid> indicatorsIds)
        {
            // Ids the runner does not hold are skipped, and results follow the runner's order
            // rather than the order of indicatorsIds.
            return _runner.GetAllIndicators()
                .Where(e => indicatorsIds.Contains(e.Id))
                .Select(e => new TradingSystemOutputsState(e))
                .ToArray();
        }

        #endregion
    }
}
