/*
 * Forwards indicator management to an indicator manager obtained from the remote service, and
 * keeps local copies of the adapters it returns, keyed by instance id. Every remote call except
 * the one in Dispose goes through InvokeRemote from the base class. Initialize must run before Add
 * or RecalculateAll, because both read symbol digits from the stored market utility.
 * RecalculateAll stores the bars it receives, and Add reuses them so a newly added indicator is
 * calculated on the same data. Results come back as per-indicator output states, which are applied
 * to the matching local adapters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CydaFen.DeveloperModule.Business.Remoting;
using IxneDor.Collections;
using IxneDor.Logging;
using CydaFen.DeveloperModule.Business.Remoting.Indicators.DTO;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Charts.Services.Indicators;
using SolnoTix.Charts.Services.Indicators.DTO;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Algo.Core.Interfaces;

namespace CydaFen.DeveloperModule.Business.Indicators
{
    public class ProxyIndicatorRunner : ProxyBase, IIndicatorRunner
    {
        /// <summary>
        /// Null until Initialize runs, so Add and RecalculateAll throw a NullReferenceException if
        /// they are called before it.
        /// </summary>
        private ITradingInfoUtility _marketUtility;

        /// <summary>
        /// Local copies of the adapters the remote manager returned; the keys decide which
        /// indicators RecalculateAll asks the remote side to recalculate.
        /// </summary>
        private readonly Dictionary<Guid, IndicatorAdapterDto> _adapters = new Dictionary<Guid, IndicatorAdapterDto>();
        /// <summary>
        /// Empty until the first RecalculateAll, so an indicator added before then is calculated on
        /// no bars.
        /// </summary>
        private IList<IxneDor.Algo.Interfaces.IDataBar> _bars = new List<IxneDor.Algo.Interfaces.IDataBar>();

        public ProxyIndicatorRunner(IRemoteService remoteService, ILogger logger) : base(remoteService, logger)
        {
        }

        /// <summary>
        /// Not raised by the proxy: failures in the remote runtime come back as exceptions of the call.
        /// </summary>
        public event EventHandler<SolnoTix.Charts.Services.Indicators.Implementations.AlgorithmFailedEventArgs<string>> InitializationFailed { add { } remove { } }

        /// <summary>
        /// Not raised by the proxy: failures in the remote runtime come back as exceptions of the call.
        /// </summary>
        public event EventHandler<SolnoTix.Charts.Services.Indicators.Implementations.AlgorithmFailedEventArgs<IIndicatorAdapter>> CalculationFailed { add { } remove { } }

        public bool HasAlgorithm
        {
            get { return InvokeRemote(() => RemoteService.GetIndicatorManager().HasAlgorithm); }
        }

        public void RecalculateAll(IList<IxneDor.Algo.Interfaces.IDataBar> bars)
        {
            _bars = bars;
            InvokeRemote(() =>
            {
                // All registered ids are sent in one call; SetIndicatorStates skips any returned
                // state whose id is not registered locally.
                var states = RemoteService.GetIndicatorManager().Recalculate(_bars, _adapters.Keys.ToArray(), _marketUtility.SymbolDigits());
                SetIndicatorStates(states);
            });
        }

        /// <summary>
        /// The isBarOpened flag is not used, so every update is a full recalculation over all bars.
        /// </summary>
        public void Recalculate(IList<IxneDor.Algo.Interfaces.IDataBar> bars, bool isBarOpened)
        {
            RecalculateAll(bars);
        }

        public IEnumerable<IIndicatorAdapter> GetAllIndicators()
        {
            // Returns a snapshot array, so callers can add or remove indicators while iterating
            // over it.
            return _adapters.Values.ToArray();
        }

        public IIndicatorAdapter Add(Guid id, string typeName, IDictionary<string, object> propertyValues)
        {
            var res = InvokeRemote(() => RemoteService.GetIndicatorManager().Add(id, typeName, propertyValues));
            // Outputs that the following state does not name keep this empty series.
            res.Outputs.Foreach(e => e.Series = new SolnoTix.Algo.Utilities.IndicatorDataSeries());
            // The adapter is stored before the remote recalculation, so if that call throws, the
            // entry stays registered.
            _adapters[id] = res;
            var states = InvokeRemote(() => RemoteService.GetIndicatorManager().Recalculate(_bars, new[] { res.Id }, _marketUtility.SymbolDigits()));
            // Only one id was sent, so the single result is read from index 0.
            res.SetState(states[0]);
            return res;
        }

        public IIndicatorAdapter Update(Guid id, IDictionary<string, object> propertyValues)
        {
            if (propertyValues == null) throw new ArgumentNullException("propertyValues");
            // The indexer throws KeyNotFoundException for an id that is not registered.
            var adapter = _adapters[id];
            if (adapter == null) throw new ArgumentOutOfRangeException("id");
            // Remove then Add drops the remote instance and creates a new one with the same id and
            // type name, so the returned adapter is a new object, recalculated on the stored bars.
            Remove(adapter);
            return Add(adapter.Id, adapter.TypeName, propertyValues);
        }

        public void Remove(IIndicatorAdapter adapter)
        {
            // The adapter is removed locally first, so it is gone from this runner even if the
            // remote call fails.
            _adapters.Remove(adapter.Id);
            InvokeRemote(() => RemoteService.GetIndicatorManager().Remove(adapter.Id));
        }

        public IIndicatorAdapter Get(Guid id)
        {
            IndicatorAdapterDto result;
            _adapters.TryGetValue(id, out result);
            return result;
        }

        public IIndicatorAdapter[] Refresh(IIndicatorAdapter adapter)
        {
            if (_adapters.ContainsKey(adapter.Id))
            {
                // Only known ids are refreshed; the remote copy replaces the local one as it is,
                // without the series setup that Add performs.
                var res = InvokeRemote(() => RemoteService.GetIndicatorManager().Get(adapter.Id));
                _adapters[res.Id] = res;
                return new[] { res };
            }
            // An unknown adapter yields an empty array rather than an exception.
            return new IIndicatorAdapter[0];
        }

        public void Initialize(ITradingInfoUtility marketUtility, ITradingUtility tradingUtility)
        {
            _marketUtility = marketUtility;
        }

        public void ClearActiveSeries()
        {

        }

        public void RestoreState(IndicatorState[] indicators)
        {
            // Each state is added on its own; AddIndicator logs and skips one that fails, so the
            // rest are still restored.
            indicators.Foreach(AddIndicator);
        }

        public IndicatorState[] GetState()
        {
            return GetAllIndicators()
                .Select(e => new IndicatorState(e))
                .ToArray();
        }

        public void Dispose()
        {
            // Removes every registered id in one remote call, then clears the local map.
            RemoteService.GetIndicatorManager().Remove(_adapters.Keys.ToArray());
            _adapters.Clear();
        }

        private void AddIndicator(IndicatorState state)
        {
            try
            {
                // ToDictionary throws on duplicate property names, and that is caught below like
                // any other failure of Add.
                var props = state.Parameters.ToDictionary(p => p.PropertyName, p => p.Value);
                Add(state.InstanceId, state.TypeName, props);
            }
            catch (Exception e)
            {
                Logger.Warning("Fail to restore indicator:\n {0} \nError:\n{1}", state.TypeName, e);
            }
        }

        private void SetIndicatorStates(IEnumerable<IndicatorOuputsState> states)
        {
            IndicatorAdapterDto adapter;
            foreach (var state in states)
            {
                if (_adapters.TryGetValue(state.Id, out adapter))
                {
                    adapter.SetState(state);
                }
            }
        }
    }
}
