/*
 * Runs a set of algorithm instances over a shared list of bars and keeps their output series in
 * step as the bars change. Initialize must be called before Add, Update or Refresh, since they use
 * the factory that Initialize creates around the shared SeriesManager. Add builds and initializes
 * an algorithm, wraps it through the subclass's CreateAdapter, stores it and evaluates it over the
 * current bars; Update and Refresh replace adapters by removing and re-adding them under the same
 * id. Recalculate compares incoming bars with the held ones and reevaluates only up to the first
 * match, falling back to a full run when none is found. After Dispose, the mutating methods return
 * null or do nothing.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolnoTix.Charts.Services.Indicators.Implementations
{
    /// <summary>
    /// TObject must be both the public adapter interface and an IAlgorithmInstance, so the stored
    /// object can be returned to callers and also expose its algorithm.
    /// </summary>
    public abstract class AlgorithmRunnerBase<TInterface, TObject> : IAlgorithmRunner<TInterface>, IDisposable
        where TInterface : class, IAlgorithmAdapter
        where TObject : class, TInterface, IAlgorithmInstance
    {
        /// <summary>
        /// Null until Initialize is called and set back to null by Dispose.
        /// </summary>
        private AlgorithmFactory _factory;

        /// <summary>
        /// Subclasses supply the concrete adapter wrapping an already built and initialized
        /// algorithm.
        /// </summary>
        protected abstract TObject CreateAdapter(Guid id, IAlgorithm algorithm);

        protected bool IsDisposed { get; private set; }

        protected IIndicatorLogger Logger { get; private set; }

        private readonly List<TObject> _adapters = new List<TObject>();
        /// <summary>
        /// One SeriesManager serves as the factory's series factory and as the holder of the
        /// current bars for every adapter.
        /// </summary>
        private readonly SeriesManager _seriesManager = new SeriesManager();

        protected AlgorithmRunnerBase(IIndicatorLogger logger)
        {
            if (logger == null) 
                throw new ArgumentNullException("logger");
            Logger = logger;
        }

        /// <summary>
        /// Calling this again replaces the factory but keeps existing adapters and bars.
        /// </summary>
        public void Initialize(ITradingInfoUtility marketUtility, ITradingUtility tradingUtility)
        {
            _factory = new AlgorithmFactory(_seriesManager, Logger, AllUtility.Create(_seriesManager, marketUtility, tradingUtility));
        }

        public void ClearActiveSeries()
        {
            _seriesManager.ClearActiveSeries();
        }

        /// <summary>
        /// Returns null once disposed; otherwise the new algorithm is evaluated at once over every
        /// bar currently held.
        /// </summary>
        public TInterface Add(Guid id, string typeName, IDictionary<string, object> propertyValues)
        {
            if (IsDisposed)
            {
                return null;
            }

            IAlgorithm algorithm = _factory.Create(typeName, propertyValues);
            // The algorithm is initialized before it is wrapped and evaluated, so the adapter sees
            // its prepared state.
            algorithm.Initialize();
            TObject obj = CreateAdapter(id, algorithm);
            _adapters.Add(obj);
            EvaluateAlgorithm(obj, _seriesManager.Bars.Count);
            return obj;
        }

        /// <summary>
        /// The adapter keeps its id and type, but propertyValues replaces the old settings
        /// entirely: properties not supplied fall back to their ParameterAttribute defaults. An
        /// unknown id throws ArgumentOutOfRangeException.
        /// </summary>
        public TInterface Update(Guid id, IDictionary<string, object> propertyValues)
        {
            if (IsDisposed)
            {
                return null;
            }

            if (propertyValues == null)
            {
                throw new ArgumentNullException("propertyValues");
            }
            TObject obj = _adapters.FirstOrDefault(p => p.Id == id);

            if (obj == null)
            {
                throw new ArgumentOutOfRangeException("id");
            }

            _adapters.Remove(obj);
            // The old algorithm's series are removed from the shared manager before the
            // replacement is added.
            _seriesManager.RemoveSeries(obj.Algorithm);

            return Add(obj.Id, obj.TypeName, propertyValues);
        }

        public void Remove(TInterface adapter)
        {
            if (IsDisposed)
            {
                return;
            }

            if (adapter == null)
            {
                throw new ArgumentNullException("adapter");
            }

            // Matching uses Equals, and an adapter that is not held is ignored rather than treated
            // as an error.
            TObject obj = _adapters.FirstOrDefault(item => item.Equals(adapter));
            if (obj == null)
            {
                return;
            }

            _adapters.Remove(obj);
            IAlgorithm algorithm = obj.Algorithm;

            _seriesManager.RemoveSeries(algorithm);
        }

        public TInterface Get(Guid id)
        {
            return _adapters.FirstOrDefault(p => p.Id == id);
        }

        public bool HasAlgorithm
        {
            get { return _adapters.Count > 0; }
        }

        /// <summary>
        /// Rebuilds every held adapter whose TypeId matches data, for example after the type
        /// definition changes. Parameter names come from data, seeded with its defaults, and are
        /// then overwritten with the old instance's values where a name still exists. For example,
        /// new defaults {Period:14, Shift:0} and old Period 20 give {Period:20, Shift:0}, while old
        /// names missing from data are dropped.
        /// </summary>
        public TInterface[] Refresh(TInterface data)
        {
            var refreshedAdapters = new List<TInterface>();

            foreach (TObject removedObj in _adapters.Where(e => e.TypeId == data.TypeId).ToArray())
            {
                //Reread the current parameters
                Dictionary<string, object> parameters = data.Parameters.ToDictionary(e => e.Name, e => e.DefaultValue);
                foreach (IParameter propertyValue in removedObj.Parameters)
                {
                    if (parameters.ContainsKey(propertyValue.Name))
                    {
                        parameters[propertyValue.Name] = propertyValue.Value;
                    }
                }

                // Removing first and then calling Add appends the replacement under the same id,
                // so the list never holds two adapters with one id.
                _adapters.Remove(removedObj);
                refreshedAdapters.Add(Add(removedObj.Id, data.TypeName, parameters));
            }

            return refreshedAdapters.ToArray();
        }

        /// <summary>
        /// Replaces the held bars with a copy, calls ShiftActiveSeries with zero and reevaluates
        /// every algorithm over all bars.
        /// </summary>
        public void RecalculateAll(IList<IDataBar> bars)
        {
            if (IsDisposed)
            {
                return;
            }

            if (bars == null)
            {
                throw new ArgumentNullException("bars");
            }
            _seriesManager.Bars = bars.ToArray();
            _seriesManager.ShiftActiveSeries(0);
            EvaluateAllAlgorithms(_seriesManager.Bars.Count);
        }

        /// <summary>
        /// IsBarOpened is set before any evaluation, so algorithms calculated below see the new
        /// flag.
        /// </summary>
        public void Recalculate(IList<IDataBar> bars, bool isBarOpened)
        {
            if (IsDisposed)
            {
                return;
            }

            if (bars == null)
            {
                throw new ArgumentNullException("bars");
            }

            _seriesManager.IsBarOpened = isBarOpened;

            var comparer = new ListComparer(bars, _seriesManager.Bars);
            comparer.Compare();

            // With no match against the held bars, nothing can be reused and everything is
            // recalculated.
            if (!comparer.MatchFound)
            {
                RecalculateAll(bars);
            }            
            else
            {
                _seriesManager.Bars = bars.ToArray();

                if (comparer.MatchingElementShift != 0)
                {
                    _seriesManager.ShiftActiveSeries(comparer.MatchingElementShift);
                }

                // FirstMatchIndex is passed as the count of bars to reevaluate, so with a value of
                // 3 indexes 2, 1 and 0 are recalculated, plus the forward indexes.
                EvaluateAllAlgorithms(comparer.FirstMatchIndex);
            }
        }

        /// <summary>
        /// Returns the internal list itself rather than a copy, so enumeration throws if adapters
        /// are added or removed meanwhile.
        /// </summary>
        public IEnumerable<TInterface> GetAllIndicators()
        {
            return _adapters;
        }

        private void EvaluateAllAlgorithms(int barsToReevaluate)
        {
            _adapters.ForEach(p => EvaluateAlgorithm(p, barsToReevaluate));
        }

        /// <summary>
        /// Calculates from index barsToReevalute - 1 down to -BarsForward inclusive: with 3 and
        /// BarsForward 2 the indexes are 2, 1, 0, -1, -2. With 0 and BarsForward 0 the loop starts
        /// at -1 and calls nothing.
        /// </summary>
        private static void EvaluateAlgorithm(TObject obj, int barsToReevalute)
        {
            for (int i = barsToReevalute - 1; i >= -obj.BarsForward; i--)
                obj.Algorithm.Calculate(i);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposing flag is not consulted, and repeated calls only clear empty state again.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            IsDisposed = true;
            ClearState();
            _factory = null;
        }

        protected void ClearState()
        {
            _adapters.Clear();
            _seriesManager.Clear();
        }
    }
}
