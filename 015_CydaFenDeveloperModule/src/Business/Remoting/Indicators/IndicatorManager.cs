/*
 * Manages compiled indicators through a single IndicatorRunner held for the object's lifetime. The
 * AlgoManagerBase overrides find types carrying IndicatorAttribute, analyze them against the
 * Indicators property and wrap them in IndicatorAdapterDto. The public methods add, fetch, remove,
 * refresh and recalculate indicator instances by Guid, and return DTOs rather than live adapters.
 * GetState and RestoreState save and rebuild the runner's indicators together with the base Path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CydaFen.DeveloperModule.Business.Remoting.Indicators.DTO;
using IxneDor.Collections;
using IxneDor.Algo.Interfaces;
using GALVENO.Services.Logging;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Core.Adapters;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Charts.Services.CodeRepository;
using SolnoTix.Charts.Services.Indicators.Implementations;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Algo.Core.Interfaces;

namespace CydaFen.DeveloperModule.Business.Remoting.Indicators
{
    public class IndicatorManager : AlgoManagerBase, IIndicatorManager
    {
        /// <summary>
        /// One trading utility instance is reused on every runner initialization.
        /// </summary>
        private readonly ITradingUtility _tradingUtility = new NullTradingUtility();
        private readonly IndicatorRunner _runner;

        public IndicatorManager()
        {
            // The factory lambda makes the runner build an IndicatorAdapter from an id and
            // algorithm, with null as the third argument. The runner is then initialized with a
            // market utility created from null.
            _runner = new IndicatorRunner(new NullLogger(), (id, algorithm) => new IndicatorAdapter(id, algorithm, null));
            _runner.Initialize(new NullMarketUtility(null), _tradingUtility);
        }

        public override bool HasAlgorithm
        {
            get { return _runner.HasAlgorithm; }
        }

        public IIndicatorAdapter[] Indicators { get; set; }

        protected override CompilationResults Analyze(CompilationResults res, System.Reflection.Assembly assembly)
        {
            // Indicators must be assigned before analysis runs, since Cast on a null array throws.
            AlgoAnalyzer.AnalyzeIndicators(res, assembly, Indicators.Cast<IAlgorithmAdapter>().ToArray());
            return res;
        }

        protected override IAlgorithmAdapter CreateAdapter(Type type)
        {
            return new IndicatorAdapterDto(new IndicatorAdapter(type, null));
        }

        protected override Type[] GetAlgorithms(System.Reflection.Assembly assembly)
        {
            // Selects assembly types carrying IndicatorAttribute, with the Indicator data type
            // passed as the second argument.
            return IxneDor.Helpers.TypeHelper.GetTypes<SolnoTix.Algo.Attributes.IndicatorAttribute>(assembly, typeof(SolnoTix.Algo.Data.Indicator)).ToArray();
        }

        public IndicatorAdapterDto Get(Guid id)
        {
            return new IndicatorAdapterDto(_runner.Get(id));
        }

        public IndicatorAdapterDto Add(Guid id, string typeName, IDictionary<string, object> propertyValues)
        {
            var indicator = _runner.Add(id, typeName, propertyValues);
            return new IndicatorAdapterDto(indicator);
        }

        public IndicatorOuputsState[] Recalculate(IList<IDataBar> bars, Guid[] indicatorsIds, int symbolDigits)
        {
            // The runner is re-initialized on every call, so the symbolDigits given here replace
            // the earlier market utility before bars are recalculated. The shared trading utility
            // is kept.
            _runner.Initialize(new NullMarketUtility(symbolDigits), _tradingUtility);
            _runner.RecalculateAll(bars);
            return GetOutputsStates(indicatorsIds);
        }

        public override void Remove(Guid id)
        {
            // The id is resolved to an adapter first, because the runner removes by adapter rather
            // than by id.
            _runner.Remove(_runner.Get(id));
        }

        public override void Remove(Guid[] list)
        {
            // Ids are removed one at a time through the single-id overload.
            list.Foreach(Remove);
        }

        public IndicatorAdapterDto[] Refresh(IIndicatorAdapter adapter)
        {
            _runner.Refresh(adapter);
            // After the refresh, every runner indicator sharing the adapter's TypeId is returned.
            // For example, two instances of one type give two DTOs.
            return _runner.GetAllIndicators().Where(e => e.TypeId == adapter.TypeId).Select(e => new IndicatorAdapterDto(e)).ToArray();
        }

        public IndicatorManagerState GetState()
        {
            return new IndicatorManagerState { Indicators = _runner.GetState(), Path = Path };
        }

        public void RestoreState(IndicatorManagerState state)
        {
            Path = state.Path;
            // The saved Path is assigned and LoadAssemblies is given the saved indicators before
            // the runner restores them.
            LoadAssemblies(state.Indicators);
            _runner.RestoreState(state.Indicators);
        }

        private IndicatorOuputsState[] GetOutputsStates(IEnumerable<Guid> indicatorsIds)
        {
            // Ids not held by the runner are skipped, and results follow the runner's order, not
            // the requested order. For example, requesting [A, C] when the runner holds A and B
            // yields one state, for A.
            return _runner.GetAllIndicators().Where(e => indicatorsIds.Contains(e.Id)).Select(e => new IndicatorOuputsState(e)).ToArray();
        }
    }
}
