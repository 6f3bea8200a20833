/*
 * Keeps the live set of algorithm adapters for one bar series and recalculates them as bars
 * change. Initialize builds the factory and utilities around a single SeriesManager that holds the
 * bars and the algorithms' series. Add, Update, Remove and Refresh change the adapter list and its
 * series, and each new adapter is calculated over all current bars straight away. Recalculate
 * lines the incoming bars up with the stored snapshot and recalculates only the changed head,
 * falling back to RecalculateAll when they cannot be lined up. Creation and calculation errors are
 * raised as events and then rethrown.
 */
namespace SolnoTix.Charts.Services.Indicators.Implementations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using IxneDor.Algo.Interfaces;
    using IxneDor.Collections;
    using IxneDor.Helpers;
    using SolnoTix.Algo;
    using SolnoTix.Algo.Core.Interfaces;
    using SolnoTix.Algo.Interfaces;
    using SolnoTix.Algo.Utilities;
    using SolnoTix.Charts.Services.Indicators.Interfaces;

    public abstract class AlgorithmRunnerBase<TInterface> : IAlgorithmRunner<TInterface> where TInterface : class, IAlgorithmAdapter
    {
        /// <summary>
        /// Registration order; EvaluateAlgorithms walks adapters in this order, and the first
        /// calculation exception stops the ones after it.
        /// </summary>
        private readonly List<TInterface> _adapters = new List<TInterface>();
        private readonly Func<Guid, IAlgorithm, TInterface> _factoryAdapter;

        /// <summary>
        /// Initialize passes this same manager to the utilities and to the factory, so algorithms
        /// are built against the manager whose Bars the recalculation methods replace.
        /// </summary>
        private readonly SeriesManager _seriesManager = new SeriesManager();

        private IAlgorithmFactory _factory;
        private IAllUtility _allUtility;



        protected AlgorithmRunnerBase(Func<Guid, IAlgorithm, TInterface> factoryAdapter)
        {
            _factoryAdapter = factoryAdapter;
        }

        public event EventHandler<AlgorithmFailedEventArgs<string>> InitializationFailed;

        public event EventHandler<AlgorithmFailedEventArgs<TInterface>> CalculationFailed;


        /// <summary>
        /// Must run before Add: _factory stays null until here, so an earlier Add fails inside its
        /// try block, raises InitializationFailed and rethrows.
        /// </summary>
        public void Initialize(ITradingInfoUtility tradingInfoUtility, ITradingUtility tradingUtility)
        {
            _allUtility = AllUtility.Create(_seriesManager, tradingInfoUtility, tradingUtility);
            _factory = new AlgorithmFactory(_seriesManager, null, _allUtility);
        }

        public void ClearActiveSeries()
        {
            _seriesManager.ClearActiveSeries();
        }

        /// <summary>
        /// Creates and initializes the algorithm, wraps it with the adapter delegate under the
        /// given id, then stores it and calculates it over every bar already held.
        /// </summary>
        public TInterface Add(Guid id, string typeName, IDictionary<string, object> propertyValues)
        {
            if (_isDisposed)
                return null;

            TInterface obj;
            try
            {
                var algorithm = _factory.Create(typeName, propertyValues);
                algorithm.Initialize();
                obj = _factoryAdapter(id, algorithm);
            }
            catch (Exception e)
            {
                // Listeners get the short type name because no adapter exists yet; the exception
                // is rethrown and nothing is stored.
                var shortTypeName = TypeHelper.GetTypeShortName(typeName);
                InitializationFailed?.Invoke(this, new AlgorithmFailedEventArgs<string>(e, shortTypeName));
                throw;
            }

            _adapters.Add(obj);

            // E.g. with 500 stored bars and BarsForward 0 this runs Calculate(499) down to
            // Calculate(0).
            EvaluateAlgorithm(obj, _seriesManager.Bars.Count);

            return obj;
        }

        /// <summary>
        /// The old adapter is found by Id and dropped together with its series, then re-added under
        /// the same Id and type name, which also recalculates it over all bars. An unknown Id
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public TInterface Update(Guid id, IDictionary<string, object> propertyValues)
        {
            if (_isDisposed)
                return null;
            if (propertyValues == null)
            {
                throw new ArgumentNullException("propertyValues");
            }
            var oldAdapter = _adapters.FirstOrDefault(p => p.Id == id);
            if (oldAdapter == null)
            {
                throw new ArgumentOutOfRangeException("id");
            }
            _adapters.Remove(oldAdapter);
            _seriesManager.RemoveSeries(oldAdapter.Algorithm);
            return Add(oldAdapter.Id, oldAdapter.TypeName, propertyValues);
        }

        public void Remove(TInterface adapter)
        {
            if (_isDisposed)
                return;
            if (adapter == null)
            {
                throw new ArgumentNullException("adapter");
            }
            // Matching uses the adapter's Equals; an adapter that isn't registered is ignored
            // without error.
            var storedAdapter = _adapters.FirstOrDefault(p => p.Equals(adapter));
            if (storedAdapter == null)
            {
                return;
            }
            _adapters.Remove(storedAdapter);
            
            var algorithm = storedAdapter.Algorithm;
            _seriesManager.RemoveSeries(algorithm);
        }

        public TInterface Get(Guid id)
        {
            return _adapters.FirstOrDefault(p => p.Id == id);
        }

        public TInterface[] Refresh(TInterface adapter)
        {
            var refreshedAdapters = new List<TInterface>();
            // Rebuilds every instance of the same type as the given adapter. It takes the given
            // adapter's parameter set and defaults, and keeps each instance's values for the
            // parameters that still exist, keyed by property name as the factory sets them.
            var adapters = _adapters.Where(e => e.TypeId == adapter.TypeId).ToArray();
            // The matches were copied with ToArray because this loop removes entries from
            // _adapters and Add appends new ones.
            foreach (var item in adapters)
            {
                // A parameter new to the type takes the reference adapter's default, one the type
                // no longer has is dropped, and the rest keep this instance's values.
                var dict = adapter.Parameters.ToDictionary(e => e.PropertyName, e => e.DefaultValue);
                foreach (var parameter in item.Parameters)
                {
                    if (dict.ContainsKey(parameter.PropertyName))
                        dict[parameter.PropertyName] = parameter.Value;
                }

                _adapters.Remove(item);
                // The rebuilt adapter keeps the instance's Id but takes the reference adapter's
                // TypeName.
                var refreshedAdapter = Add(item.Id, adapter.TypeName, dict);
                refreshedAdapters.Add(refreshedAdapter);
            }
            return refreshedAdapters.ToArray();
        }

        public bool HasAlgorithm => _adapters.Count > 0;

        public void RecalculateAll(IList<IDataBar> bars)
        {
            if (_isDisposed)
                return;
            if (bars == null)
            {
                throw new ArgumentNullException("bars");
            }
            // Copied so later changes to the caller's list don't alter the snapshot that
            // Recalculate compares against next time.
            var barsCopy = bars.ToArray();
            _seriesManager.ClearActiveSeries();
            _seriesManager.Bars = barsCopy;
            EvaluateAlgorithms(barsCopy.Length);
        }

        public void Recalculate(IList<IDataBar> bars, bool isBarOpened)
        {
            if (_isDisposed)
                return;
            if (bars == null)
            {
                throw new ArgumentNullException("bars");
            }

            // Set before the comparison so it also applies when the call falls back to
            // RecalculateAll.
            _seriesManager.IsBarOpened = isBarOpened;

            var comparer = new ListComparer(bars, _seriesManager.Bars);
            comparer.Compare();

            // No match, or a match that moved backwards, means the history cannot be lined up with
            // the stored one, so everything is recalculated.
            if (!comparer.MatchFound)
            {
                RecalculateAll(bars);
                return;
            }

            _seriesManager.Bars = bars.ToArray();
            // E.g. stored [A,B,C] and incoming [N,A,B,C]: B matches at new index 2 against old
            // index 1, so the existing series shift by 1.
            if (comparer.MatchingElementShift != 0)
                _seriesManager.ShiftActiveSeries(comparer.MatchingElementShift);

            // Only indices below the first match are recalculated; in that example FirstMatchIndex
            // is 2, so Calculate runs for 1 and 0 and then for the forward indices.
            EvaluateAlgorithms(comparer.FirstMatchIndex);
        }

        public IEnumerable<TInterface> GetAllIndicators()
        {
            return _adapters;
        }

        private void EvaluateAlgorithms(int barsToEvaluate)
        {
            _adapters.ForEach(p => EvaluateAlgorithm(p, barsToEvaluate));
        }

        /// <summary>
        /// Calculates from barsToEvaluate - 1 down to -BarsForward inclusive; e.g. barsToEvaluate 3
        /// with BarsForward 2 runs 2, 1, 0, -1, -2, while 0 with BarsForward 0 runs nothing.
        /// </summary>
        private void EvaluateAlgorithm(TInterface obj, int barsToEvaluate)
        {
            var min = -obj.BarsForward;
            try
            {
                for (var i = barsToEvaluate - 1; i >= min; i--)
                {
                    obj.Algorithm.Calculate(i);
                }
            }
            catch (Exception e)
            {
                // Listeners get the failing adapter; the rethrow skips this adapter's remaining
                // indices and, through EvaluateAlgorithms, every adapter after it.
                CalculationFailed?.Invoke(this, new AlgorithmFailedEventArgs<TInterface>(e, obj));
                throw;
            }
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The flag is set first so the guarded methods return early, then adapters and series are
        /// cleared and the utilities are disposed when they implement IDisposable.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            _isDisposed = true;
            ClearState();
            (_allUtility as IDisposable)?.Dispose();
            _factory = null;
        }

        /// <summary>
        /// Checked by Add, Update, Remove, RecalculateAll and Recalculate.
        /// </summary>
        private bool _isDisposed = false;

        /// <summary>
        /// IndicatorRunner.RestoreState also calls this to empty adapters and series while keeping
        /// the factory.
        /// </summary>
        protected void ClearState()
        {
            _adapters.Clear();
            _seriesManager.Clear();
        }
    }
}
