using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SolnoTix.Algo
{
    /// <summary>
    /// Implementation of IDataSeries that represents constant values series, similiar as price, volume, open interest.
    /// </summary>
    public class BarDataSeries : SolnoTix.Algo.Interfaces.IDataSeries
    {
        /// <summary>
        /// Selects which value of each bar this series returns.
        /// </summary>
        protected SolnoTix.Algo.DataSeriesType Type { get; }
        /// <summary>
        /// The list is held by reference, so bars added to it later show up in Count and in the
        /// indexer.
        /// </summary>
        public IList<IxneDor.Algo.Interfaces.IDataBar> Bars { get; set; }
        public BarDataSeries(IList<IxneDor.Algo.Interfaces.IDataBar> bars, SolnoTix.Algo.DataSeriesType type)
        {
            Bars = bars;
            Type = type;
        }

        /// <summary>
        /// Total count of values.
        /// </summary>
        public int Count
        {
            get { return Bars.Count; }
        }
        
        /// <summary>
        /// Value on <param name="index">specified index</param>. Returns double.NaN if index has negative value or is greater or equal than total count of values.
        /// </summary>
        public virtual double this[int index]
        {
            // Out of range gives NaN rather than an exception, so an indicator can look back past
            // the first bar.
            get
            {
                if (index >= 0 && index < Count)
                    return Bars[index].GetValue(Type);
                return double.NaN;
            }
        }

        /// <summary>
        /// True only when every bar from index to index + period - 1 exists and is not NaN; with
        /// period 0 it is true whenever index is at most Count.
        /// </summary>
        public bool HasEnoughData(int index, int period)
        {
            // Example: with 10 bars, index 7 and period 3 need bars 7, 8 and 9, so 7 + 3 = 10
            // still passes.
            if (index + period > Bars.Count)
                return false;
            for (int offset = 0; offset < period; offset++)
            {
                if (double.IsNaN(this[index + offset]))
                    return false;
            }
            return true;
        }

        public IEnumerator<SolnoTix.Algo.Interfaces.SeriesItem<double>> GetEnumerator()
        {
            // Reads bar values lazily and does no range check, unlike the indexer.
            return Bars.Select((e, index) => new SolnoTix.Algo.Interfaces.SeriesItem<double> { Index = index, Data = e.GetValue(Type) }).GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Implementation of IDataSeries that represents series with constant value.
    /// </summary>
    public class ConstantDataSeries : SolnoTix.Algo.Interfaces.IDataSeries
    {
        /// <summary>
        /// Every index returns this value, including negative ones.
        /// </summary>
        private readonly double _value;

        public ConstantDataSeries(double value)
        {
            _value = value;
        }

        public IEnumerator<SolnoTix.Algo.Interfaces.SeriesItem<double>> GetEnumerator()
        {
            return new ConstantEnumerator(_value);
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int Count
        {
            // Stands for a series without an end; code that loops to Count will run about two
            // billion times.
            get { return Int32.MaxValue; }
        }

        public double this[int index]
        {
            get { return _value; }
        }

        /// <summary>
        /// Index and period are ignored; the answer depends only on whether the value is NaN.
        /// </summary>
        public bool HasEnoughData(int index, int period)
        {
            return ! double.IsNaN(_value);
        }
        #region Nested classes
        /// <summary>
        /// Supporting class for ConstantDataSeries that can return value for all indexes.
        /// </summary>
        private class ConstantEnumerator : IEnumerator<SolnoTix.Algo.Interfaces.SeriesItem<double>>
        {
            private readonly double _value;
            /// <summary>
            /// Starts at 0 and goes up before the first read, so the first item has Index 1.
            /// </summary>
            private int _index = 0;

            public ConstantEnumerator(double value)
            {
                _value = value;
            }

            public void Dispose()
            { }

            public bool MoveNext()
            {
                // Stops after Int32.MaxValue steps, where the index would overflow.
                if (_index < Int32.MaxValue)
                {
                    _index++;
                    return true;
                }
                return false;
            }

            public void Reset()
            {
                _index = 0;
            }

            public SolnoTix.Algo.Interfaces.SeriesItem<double> Current
            {
                get { return new SolnoTix.Algo.Interfaces.SeriesItem<double> { Data = _value, Index = _index }; }
            }

            Object IEnumerator.Current
            {
                get { return Current; }
            }
        }
        #endregion
    }
}
