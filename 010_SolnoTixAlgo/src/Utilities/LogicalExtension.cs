/*
 * Treats doubles as numeric truth values, 1 for true and 0 for false, so formula conditions can be
 * combined arithmetically. Most double comparisons and the logical operators return NaN when an
 * operand is NaN. ToBool treats NaN as false, and Equal treats two NaNs as equal.
 */
using System;

namespace SolnoTix.Algo.Utilities
{
    public static class LogicalExtension
    {
        #region Statistical

        /// <summary>
        /// NaN and 0 are false; every other value, negatives included, is true.
        /// </summary>
        public static bool ToBool(this double d)
        {
            return !Double.IsNaN(d) && d != 0;
        }

        public static double ToDigit(this bool v)
        {
            return v ? 1 : 0;
        }

        #endregion

        #region Conditional

        /// <summary>
        /// Two NaNs give 1 and one NaN gives 0; otherwise the result is 1 only when the difference
        /// is below Double.Epsilon.
        /// </summary>
        public static double Equal(this double o1, double o2)
        {
            var n1 = Double.IsNaN(o1);
            var n2 = Double.IsNaN(o2);
            if (n1 && n2)
                return 1;
            if (n1 || n2)
                return 0;

            return (Math.Abs(o1 - o2) < Double.Epsilon) ? 1 : 0;
        }

        public static double Equal(this int o1, int o2)
        {
            return o1 == o2 ? 1 : 0;
        }

        public static double NotEqual(this int o1, int o2)
        {
            return o1 != o2 ? 1 : 0;
        }

        public static double Greater(this double o1, double o2)
        {
            if (Double.IsNaN(o1) || Double.IsNaN(o2))
                return Double.NaN;
            return o1 > o2 ? (double)1 : 0;
        }

        public static double GreaterOrEqual(this double o1, double o2)
        {
            if (Double.IsNaN(o1) || Double.IsNaN(o2))
                return Double.NaN;
            return o1 >= o2 ? 1 : 0;
        }

        public static double GreaterOrEqual(this int o1, int o2)
        {
            return o1 >= o2 ? 1 : 0;
        }

        public static double Less(this double o1, double o2)
        {
            if (Double.IsNaN(o1) || Double.IsNaN(o2))
                return Double.NaN;
            return o1 < o2 ? (double)1 : 0;
        }

        public static double LessOrEqual(this double o1, double o2)
        {
            if (Double.IsNaN(o1) || Double.IsNaN(o2))
                return Double.NaN;
            return o1 <= o2 ? 1 : 0;
        }

        #endregion

        #region Logical
        /// <summary>
        /// AND and OR propagate NaN from a double operand even when the other operand alone would
        /// decide, so 1.0.OR(NaN) is NaN.
        /// </summary>
        public static double AND(this double o1, double o2)
        {
            if (Double.IsNaN(o1) || Double.IsNaN(o2))
                return Double.NaN;
            return o1 != 0 && o2 != 0 ? (double)1 : 0;
        }

        /// <summary>
        /// A bool operand cannot be NaN, so only the double side is checked.
        /// </summary>
        public static double AND(this bool o1, double o2)
        {
            if (Double.IsNaN(o2))
                return Double.NaN;
            return o1 && o2 != 0 ? (double)1 : 0;
        }

        public static double AND(this double o1, bool o2)
        {
            if (Double.IsNaN(o1))
                return Double.NaN;
            return o2 && o1 != 0 ? (double)1 : 0;
        }

        public static double OR(this double o1, double o2)
        {
            if (Double.IsNaN(o1) || Double.IsNaN(o2))
                return Double.NaN;
            return o1 != 0 || o2 != 0 ? (double)1 : 0;
        }
        #endregion
    }
}
