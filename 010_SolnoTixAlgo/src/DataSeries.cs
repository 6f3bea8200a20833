/*
 * Provides a data series that returns one fixed value at every index, for places that expect a
 * series but have a constant. Indexing ignores the index, Count reports Int32.MaxValue, and
 * enumeration yields the value with a growing index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SolnoTix.Algo
{
    /// <summary>
    /// Implementation of IDataSeries that represents series with constant value.
    /// </summary>
    public class ConstantDataSeries : SolnoTix.Algo.Interfaces.IDataSeries
    {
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
            get { return Int32.MaxValue; }
        }

        public double this[int index]
        {
            get { return _value; }
        }

        /// <summary>
        /// Index and period are ignored. The series has enough data everywhere unless the constant
        /// is NaN, in which case it reports false everywhere.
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
            private int _index = 0;

            public ConstantEnumerator(double value)
            {
                _value = value;
            }

            public void Dispose()
            { }

            public bool MoveNext()
            {
                // The index starts at 0 and is incremented before the first read, so items carry
                // indices 1 through Int32.MaxValue. The bound keeps the increment from
                // overflowing.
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
                // A new item is built on each read. Before the first MoveNext, or after Reset, it
                // reports index 0.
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
