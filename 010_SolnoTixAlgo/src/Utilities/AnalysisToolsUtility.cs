/*
 * Implements chart-formula helpers over bar series in which a larger index is an earlier bar:
 * Cross reads index + 1 as the previous value, and the signal loops walk from the highest index
 * down to the requested one. Missing data is NaN throughout. Boolean results come either as bool
 * or as doubles of 1 and 0 built with the LogicalExtension helpers. No state is kept between
 * calls, so each result is recomputed from the oldest bar or from the window it covers.
 */
using System;
using System.Linq;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Utilities
{
    public class AnalysisToolsUtility : IAnalysisToolsUtility
    {
        public bool SignalFlag(IDataSeries series1, IDataSeries series2, int index)
        {
            return SignalFlag(series1.Count, i => series1[i].ToBool(), series2.Count, i => series2[i].ToBool(), index);
        }

        public bool SignalFlag(ITriggerDataSeries series1, ITriggerDataSeries series2, int index)
        {
            return SignalFlag(series1.Count, i => series1[i], series2.Count, i => series2[i], index);
        }

        /// <summary>
        /// Replays both sources from the oldest index of the longer series down to index with a
        /// latch. The latch turns on when source1 is true while source2 is false, turns off when
        /// source2 is true, and its state after the bar at index is returned. For example, source1
        /// true at bar 5 and source2 true at bar 2 give true for index 3 and false for index 1.
        /// </summary>
        private static bool SignalFlag(int cnt1, Func<int, bool> source1, int cnt2, Func<int, bool> source2, int index)
        {
            var count = Math.Max(cnt1 - 1, cnt2 - 1);
            var signal = false;
            for (var i = count; i >= index; i--)
            {
                bool v1 = source1(i), v2 = source2(i);
                if (!signal)
                {
                    if (v1 && !v2)
                        signal = true;
                }
                else
                {
                    if (v2)
                        signal = false;
                }
            }
            return signal;
        }

        /// <summary>
        /// Uses the same latch as SignalFlag, but the result is 1 only on the bar where the latch
        /// turns on, so repeated series1 signals give 0 until series2 clears it. With series1
        /// nonzero at bars 5, 4 and 3 and series2 at bar 2, index 5 gives 1 and index 4 gives 0.
        /// </summary>
        public double SignalRemove(IDataSeries series1, IDataSeries series2, int index)
        {
            var count = Math.Max(series1.Count - 1, series2.Count - 1);
            var signal = false;
            var result = Double.NaN;
            for (var i = count; i >= index; i--)
            {
                double s1 = series1[i], s2 = series2[i];
                if (!signal)
                {
                    if (s1.ToBool())
                    {
                        signal = true;
                        result = 1;
                    }
                    else
                        result = 0;
                }
                else
                {
                    // The bar on which series2 clears the latch also yields 0, even if series1
                    // fires on it.
                    result = 0;
                    if (s2.ToBool())
                        signal = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Boolean form of the double SignalRemove, with the same latch and one-bar pulse.
        /// </summary>
        public bool SignalRemove(ITriggerDataSeries series1, ITriggerDataSeries series2, int index)
        {
            var count = Math.Max(series1.Count - 1, series2.Count - 1);
            var signal = false;
            var result = false;
            for (var i = count; i >= index; i--)
            {
                var s1 = series1[i];
                var s2 = series2[i];
                if (!signal)
                {
                    if (s1)
                    {
                        signal = true;
                        result = true;
                    }
                    else
                        result = false;
                }
                else
                {
                    result = false;
                    if (s2)
                        signal = false;
                }
            }
            return result;
        }

        public double HHV(IDataSeries barSeries, int barIndex, int period)
        {
            return MaxPrice(barSeries, barIndex, period);
        }

        /// <summary>
        /// True only when series1 is above series2 at index and was below it on the most recent
        /// earlier bar where the two differed, so a run of equal values in between still counts as
        /// one crossing.
        /// </summary>
        public bool Cross(IDataSeries series1, IDataSeries series2, int index)
        {
            double value1Current = series1[index],
                   value2Current = series2[index];
            if (Double.IsNaN(value1Current) || Double.IsNaN(value2Current))
                return false;

            double value1Previous, value2Previous;
            int barsBack = 1;
            // Steps back past bars where both values are equal; a NaN on either side ends the walk
            // and makes the result false. With (11, 10) at index, (10, 10) one bar back and (9,
            // 10) two bars back, the walk reaches the third pair and finds the cross.
            do
            {
                value1Previous = series1[index + barsBack];
                value2Previous = series2[index + barsBack];
                barsBack++;
            } while (!Double.IsNaN(value2Previous) && !Double.IsNaN(value1Previous) && value1Previous.Equal(value2Previous).ToBool());

            if (Double.IsNaN(value1Previous) || Double.IsNaN(value2Previous))
                return false;

            if (value1Previous < value2Previous && value1Current > value2Current)
                return true;
            return false;
        }

        /// <summary>
        /// Returns NaN for a period below 1 or, unless ignoreNulls is set, when HasEnoughData
        /// rejects the window. NaN entries are dropped before the maximum is taken, and if every
        /// entry is NaN, LINQ Max on the empty sequence throws InvalidOperationException.
        /// </summary>
        public double MaxPrice(IDataSeries barSeries, int barIndex, int period, bool ignoreNulls = false)
        {
            if (period < 1)
                return Double.NaN;

            if (!ignoreNulls && !barSeries.HasEnoughData(barIndex, period))
                return Double.NaN;

            return barSeries.ToEnumerable(barIndex, period)
                            .Where(e => !Double.IsNaN(e))
                            .Max();
        }

        public double LLV(IDataSeries barSeries, int barIndex, int period)
        {
            return MinPrice(barSeries, barIndex, period);
        }

        /// <summary>
        /// Follows the same period, data and NaN rules as MaxPrice, using Min.
        /// </summary>
        public double MinPrice(IDataSeries barSeries, int barIndex, int period, bool ignoreNulls = false)
        {
            if (period < 1)
                return Double.NaN;

            if (!ignoreNulls && !barSeries.HasEnoughData(barIndex, period))
                return Double.NaN;

            return barSeries.ToEnumerable(barIndex, period)
                            .Where(e => !Double.IsNaN(e))
                            .Min();
        }

        /// <summary>
        /// Returns the offset from barIndex of the first bar in the window equal to its maximum;
        /// values 3, 7, 5 from barIndex give offset 1. The data check asks for one bar beyond the
        /// period.
        /// </summary>
        public double hhvbars(IDataSeries barSeries, int barIndex, int period)
        {
            if (period < 1 || !barSeries.HasEnoughData(barIndex, period + 1))
                return Double.NaN;

            var maximum = MaxPrice(barSeries, barIndex, period);

            return barSeries.GetDistance(barIndex, period, maximum);
        }

        /// <summary>
        /// Same as hhvbars, using the window minimum.
        /// </summary>
        public double llvbars(IDataSeries barSeries, int barIndex, int period)
        {
            if (period < 1 || !barSeries.HasEnoughData(barIndex, period + 1))
                return Double.NaN;

            var maximum = MinPrice(barSeries, barIndex, period);

            return barSeries.GetDistance(barIndex, period, maximum);
        }

        public double Ref(IDataSeries barSeries, int barIndex, int period)
        {
            return barSeries[barIndex - period];
        }

        public IDataSeries Ref(IDataSeries barSeries, int period)
        {
            return barSeries.Shift(period);
        }

        /// <summary>
        /// Scans from barIndex toward larger indices, counting bars where condition holds, and
        /// returns the value at the number-th such bar. It returns NaN if fewer are found; a number
        /// of 0 or less never matches.
        /// </summary>
        public double ValueWhen(IDataSeries barSeries, int barIndex, int number, Func<int, bool> condition)
        {
            var numEvent = 0;

            for (var i = barIndex; i < barSeries.Count; i++)
            {
                var barValue = barSeries[i];

                if (condition(i))
                {
                    numEvent++;
                    if (numEvent == number)
                    {
                        // A NaN at the matched bar is returned only when the value at barIndex is
                        // NaN too; otherwise it becomes 0.
                        if (!double.IsNaN(barValue) || double.IsNaN(barSeries[barIndex]))
                            return barValue;
                        return 0.0;
                    }
                }
            }
            return Double.NaN;
        }

        /// <summary>
        /// Counts how many bars back from barIndex the condition first holds: 0 if it holds at
        /// barIndex, NaN if it never does. The next two overloads count the same way over a trigger
        /// series and a predicate on values.
        /// </summary>
        public double BarsSince(IDataSeries barSeries, int barIndex, Func<int, bool> condition)
        {
            for (var i = 0; i < barSeries.Count - barIndex; i++)
            {
                if (condition(barIndex + i))
                    return i;
            }
            return Double.NaN;
        }

        public double BarsSince(ITriggerDataSeries barSeries, int barIndex)
        {
            for (var i = 0; i < barSeries.Count - barIndex; i++)
            {
                if (barSeries[barIndex + i])
                    return i;
            }
            return Double.NaN;
        }

        public double BarsSince(IDataSeries barSeries, int barIndex, Func<double, bool> condition)
        {
            for (var i = 0; i < barSeries.Count - barIndex; i++)
            {
                if (condition(barSeries[barIndex + i]))
                    return i;
            }
            return Double.NaN;
        }

        /// <summary>
        /// Keeps a running maximum from barIndex through the bar where condition holds for the
        /// number-th time, that bar included. Values 4, 8, 6 with the condition true at offset 1
        /// and number 1 give 8. Any NaN value in the scanned range, too few occurrences, number 0,
        /// or barIndex + number reaching Count give NaN.
        /// </summary>
        public double HighestSince(IDataSeries barSeries, int barIndex, int number, Func<int, bool> condition)
        {
            if (barIndex + number >= barSeries.Count)
                return Double.NaN;

            double result = Double.NaN;
            var occurrences = number;

            for (var i = barIndex; i < barSeries.Count && occurrences > 0; i++)
            {
                var barValue = barSeries[i];
                if (double.IsNaN(barValue))
                    return Double.NaN;

                result = double.IsNaN(result) ? barValue : Math.Max(result, barValue);

                if (condition(i))
                    occurrences--;
            }
            return occurrences > 0 ? Double.NaN : result;
        }

        /// <summary>
        /// Minimum counterpart of HighestSince, with the same rules.
        /// </summary>
        public double LowestSince(IDataSeries barSeries, int barIndex, int number, Func<int, bool> condition)
        {
            if (barIndex + number >= barSeries.Count)
                return Double.NaN;

            double result = Double.NaN;
            var occurrences = number;

            for (var i = barIndex; i < barSeries.Count && occurrences > 0; i++)
            {
                var barValue = barSeries[i];
                if (double.IsNaN(barValue))
                    return Double.NaN;

                result = double.IsNaN(result) ? barValue : Math.Min(result, barValue);

                if (condition(i))
                    occurrences--;
            }
            return occurrences > 0 ? Double.NaN : result;
        }
    }
}
