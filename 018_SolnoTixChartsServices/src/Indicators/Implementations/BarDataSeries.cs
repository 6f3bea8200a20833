/*
 * Presents one value type of a list of bars as an indexed double series, reading each value
 * through IDataBar.GetValue with the DataSeriesType fixed at construction. Indexes outside the
 * list yield NaN instead of throwing, and HasEnoughData builds on that by treating any NaN in a
 * window as missing data. Enumeration yields index/value pairs in list order.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo;
using SolnoTix.Algo.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SolnoTix.Charts.Services.Indicators.Implementations
{    
    public class BarDataSeries : IDataSeries
    {
        /// <summary>
        /// Replaceable after construction; Count and the indexer follow whatever list is currently
        /// set.
        /// </summary>
        public IList<IDataBar> Bars { get; set; }
        protected readonly DataSeriesType Type;

        public BarDataSeries(IList<IDataBar> bars, DataSeriesType type)
        {
            Bars = bars;
            Type = type;
        }

        public int Count { get { return Bars.Count; } }

        public virtual double this[int index]
        {
            // For example, with 5 bars index 5 or -1 returns NaN.
            get { return index >= 0 && index < Count ? Bars[index].GetValue(Type) : double.NaN; }
        }

        /// <summary>
        /// True only when the window index to index + period - 1 lies within the bars and holds no
        /// NaN. With 7 bars, index 5 and period 3 give 8 &gt; 7 and so false; period 0 gives true
        /// whenever index ≤ Count.
        /// </summary>
        public bool HasEnoughData(int index, int period)
        {
            if (index + period > Bars.Count)
                return false;

            for (var i = 0; i < period; i++)
            {
                if (double.IsNaN(this[index + i]))
                    return false;
            }
            return true;
        }

        #region Implementation of IEnumerable

        /// <summary>
        /// Lazy: values are read from Bars as the enumerator advances, not when it is created.
        /// </summary>
        public IEnumerator<SeriesItem<double>> GetEnumerator()
        {
            return Bars.Select((e, index) => new SeriesItem<double>
                                                 {
                                                     Index = index,
                                                     Data = e.GetValue(Type)
                                                 }).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
