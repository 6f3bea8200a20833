/*
 * Creates data series for algorithms and groups them per owning algorithm, so that changes to the
 * bar list and shift or clear requests reach all of them at once. Computed series (indicator and
 * trigger) go into a context's active list, which is shifted and cleared. Bar series read from the
 * shared bar list and are only handed the new list when Bars is replaced. Removing an algorithm
 * also removes its child indicators' groups, recursively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using IxneDor.Collections;
using IxneDor.Diagnostics;
using SolnoTix.Algo;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Data;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Charts.Services.Indicators.Implementations
{
    public class SeriesManager : ISeriesFactory, IDataUtility
    {
        /// <summary>
        /// One context per owning algorithm, created on its first series and keyed by the algorithm
        /// object.
        /// </summary>
        private readonly Dictionary<IAlgorithm, AlgoContext> _contexts = new Dictionary<IAlgorithm, AlgoContext>();
        private IList<IDataBar> _bars = new List<IDataBar>();

        public SeriesManager()
        {
        }

        public bool IsBarOpened { get; set; }

        public IList<IDataBar> Bars
        {
            get
            {
                return _bars;
            }

            set
            {
                _bars = value;

                // Only bar series are repointed to the new list; computed series keep their own
                // storage and are not resized here.
                _contexts.Values.ForEach(e => e.Bars = value);
            }
        }

        public IIndicatorDataSeries CreateIndicatorDataSeries(IAlgorithm owner)
        {
            var series = new IndicatorDataSeries(Bars.Count);

            AddSeries(owner, series);

            return series;
        }

        public ITriggerDataSeries CreateTriggerDataSeries(IAlgorithm owner)
        {
            var series = new TriggerDataSeries(Bars.Count);

            AddSeries(owner, series);

            return series;
        }

        public IDataSeries CreateBarDataSeries(IAlgorithm owner, DataSeriesType type)
        {
            var series = new BarDataSeries(Bars, type);

            if (!_contexts.ContainsKey(owner))
            {
                _contexts.Add(owner, new AlgoContext());
            }

            // series is typed BarDataSeries, so the BarDataSeries overload of Add stores it apart
            // from the active list. Routing it through AddSeries would make it shiftable and
            // clearable.
            _contexts[owner].Add(series);

            return series;
        }

        /// <summary>
        /// Constant series join no context, so they are never shifted, cleared or removed.
        /// </summary>
        public IDataSeries CreateConstantSeries(double value)
        {
            return new ConstantDataSeries(value);
        }

        public DateTime GetDate(int index)
        {
            return Bars[index].Date;
        }

        public void ShiftActiveSeries(int newItemCount)
        {
            // Bars.Count is read at call time and passed as the total to every active series.
            _contexts.Values.ForEach(p => p.ShiftSeries(newItemCount, Bars.Count));
        }

        public void Clear()
        {
            // After this, assigning Bars no longer reaches any series created before it.
            _contexts.Clear();
        }

        public void ClearActiveSeries()
        {
            _contexts.Values.ForEach(e => e.ClearSeries());
        }

        public void RemoveSeries(IAlgorithm algo)
        {
            // Children are removed first, depth-first; an algorithm without a context makes Remove
            // return false with no error.
            foreach (var indicator in algo.ChildIndicators)
            {
                RemoveSeries(indicator);
            }
            _contexts.Remove(algo);
        }

        private void AddSeries(IAlgorithm owner, IDataSeriesBase series)
        {
            if (!_contexts.ContainsKey(owner))
            {
                _contexts.Add(owner, new AlgoContext());
            }
            _contexts[owner].Add(series);
        }

        /// <summary>
        /// Per-algorithm pair of lists: computed series that take shift and clear requests, and bar
        /// series that take bar-list replacements.
        /// </summary>
        private class AlgoContext

        {
            private readonly List<IDataSeriesBase> _activeSeries = new List<IDataSeriesBase>();

            private readonly List<BarDataSeries> _barSeriesList = new List<BarDataSeries>();

            public void ClearSeries()
            {
                _activeSeries.ForEach(e => e.Clear());
            }

            public void ShiftSeries(int newItemCount, int totalItemCount)
            {
                _activeSeries.ForEach(e => e.ShiftItems(newItemCount, totalItemCount));
            }

            public void Add(IDataSeriesBase series)
            {
                _activeSeries.Add(series);
            }

            public void Add(BarDataSeries series)
            {
                _barSeriesList.Add(series);
            }

            public IList<IDataBar> Bars
            {
                set
                {
                    _barSeriesList.ForEach(e => e.Bars = value);
                }
            }
        }
    }
}
