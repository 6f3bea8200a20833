namespace IxneDor.Helpers
{
    using System;

    /// <summary>
    /// Decimal helpers.
    /// </summary>
    public static class DecimalHelper
    {
        /// <summary>
        /// The value cut (not rounded) to the given number of decimal places, e.g. 1.2389 to 2 places is 1.23.
        /// </summary>
        public static decimal TruncateDecimals(this decimal value, int decimals)
        {
            var factor = (decimal)Math.Pow(10, decimals);
            return Math.Truncate(value * factor) / factor;
        }

        /// <summary>
        /// The value rounded to the given number of decimal places, halves away from zero, e.g. 1.235 to 2 places is 1.24.
        /// </summary>
        public static decimal Round(this decimal value, int decimals)
        {
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// The value rounded to the nearest whole number, clamped to the range of <see cref="int"/>.
        /// </summary>
        public static int ToInt(this decimal value)
        {
            if (value >= int.MaxValue)
                return int.MaxValue;

            if (value <= int.MinValue)
                return int.MinValue;

            return (int)Math.Round(value);
        }
    }
}
