using System;
using System.Linq;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Utilities
{
    /// <summary>
    /// Arithmetic over series and numbers. Index 0 of a series is the newest bar, so a window of
    /// period bars at barIndex runs from barIndex to barIndex + period - 1.
    /// </summary>
    public class MathUtility : IMathUtility
    {
        /// <summary>
        /// Sum of the window. With ignoreNaN, NaN values are skipped; without it, a window the
        /// series cannot fill gives NaN.
        /// </summary>
        public double Sum(IDataSeries barSeries, int barIndex, int period, bool ignoreNaN = true)
        {
            if (period < 1)
                return Double.NaN;

            if (ignoreNaN)
                return barSeries.ToEnumerableWithoutNaN(barIndex, Math.Min(period, barSeries.Count - barIndex)).Sum();

            if (!barSeries.HasEnoughData(barIndex, period))
                return Double.NaN;

            return barSeries.ToEnumerable(barIndex, period).Sum();
        }

        /// <summary>
        /// Running total from the oldest bar up to barIndex, NaN values skipped.
        /// </summary>
        public double Cum(IDataSeries barSeries, int barIndex)
        {
            return barSeries.ToEnumerable(barIndex).Where(e => !Double.IsNaN(e)).Sum();
        }

        /// <summary>
        /// src / dest, guarded: a zero divisor gives 0 instead of an infinity or NaN.
        /// </summary>
        public double Div(double src, double dest)
        {
            return dest == 0 ? 0 : src / dest;
        }

        /// <summary>
        /// The value rounded to the nearest integer.
        /// </summary>
        public double Int(double src)
        {
            return Math.Round(src);
        }

        /// <summary>
        /// The value with its sign changed.
        /// </summary>
        public double Neg(double src)
        {
            return -src;
        }

        /// <summary>
        /// True for 2, 3, 5, 7 ...; false for numbers below 2.
        /// </summary>
        public bool IsPrimeNumer(long number)
        {
            if (number < 2)
                return false;

            if (number % 2 == 0)
                return number == 2;

            for (long divisor = 3; divisor * divisor <= number; divisor += 2)
            {
                if (number % divisor == 0)
                    return false;
            }

            return true;
        }
    }
}
