namespace IxneDor.Helpers
{
    /// <summary>
    /// Double helpers.
    /// </summary>
    public static class DoubleHelper
    {
        /// <summary>
        /// The value as a decimal; NaN becomes 0 and values beyond the decimal range are clamped.
        /// </summary>
        public static decimal ToDecimal(this double value)
        {
            if (double.IsNaN(value))
                return 0m;

            if (value >= (double)decimal.MaxValue)
                return decimal.MaxValue;

            if (value <= (double)decimal.MinValue)
                return decimal.MinValue;

            return (decimal)value;
        }
    }
}
