/*
 * Extension methods that shift a series and expose windows of it as lazy sequences read through
 * its indexer, plus a search for a value's offset within a window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Utilities
{
    public static class DataSeriesUtility
    {
        /// <summary>
        /// Returns a new IndicatorDataSeries of the same length. A positive period pads NaN at the
        /// low indices and moves values up, so Count 5 and period 2 give NaN, NaN, s0, s1, s2; a
        /// negative period drops the first values and pads NaN at the end. Period 0 returns the
        /// same instance.
        /// </summary>
        public static IDataSeries Shift(this IDataSeries series, int period)
        {
            if (period == 0)
                return series;

            int length = Math.Abs(period);

            IEnumerable<Double> values = EnumerableEx.Clone(Double.NaN, length);
            if (period > 0)
                return new IndicatorDataSeries(values.Concat(series.ToEnumerable(0, series.Count - length)).ToList());

            return new IndicatorDataSeries(series.ToEnumerable(length, series.Count - length).Concat(values).ToList());
        }

        /// <summary>
        /// Yields period values starting at index, read only when the sequence is enumerated. The
        /// NaN-free variants below still count skipped NaNs toward period.
        /// </summary>
        public static IEnumerable<double> ToEnumerable(this IDataSeries series, int index, int period)
        {
            var counter = 0;
            while (counter < period)
            {
                yield return series[index + counter];
                counter++;
            }
        }

        public static IEnumerable<double> ToEnumerable(this IDataSeries series, int index)
        {
            for (var i = index; i < series.Count; i++)
            {
                yield return series[i];
            }
        }

        public static IEnumerable<double> ToEnumerableWithoutNaN(this IDataSeries series, int index, int period)
        {
            var counter = 0;
            while (counter < period)
            {
                double value = series[index + counter];
                if (!Double.IsNaN(value))
                    yield return value;
                counter++;
            }
        }

        public static IEnumerable<double> ToEnumerableWithoutNaN(this IDataSeries series, int index)
        {
            for (var i = index; i < series.Count; i++)
            {
                double value = series[i];
                if (!Double.IsNaN(value))
                    yield return value;
            }
        }

        /// <summary>
        /// Returns the offset of the first exact match within period bars from barIndex, or NaN
        /// when searched is NaN or not found.
        /// </summary>
        public static double GetDistance(this IDataSeries barSeries, int barIndex, int period, double searched)
        {
            if (double.IsNaN(searched))
                return Double.NaN;

            for (var i = 0; i < period; i++)
            {
                if (barSeries[barIndex + i] == searched)
                    return i;
            }
            return Double.NaN;
        }
    }
}
