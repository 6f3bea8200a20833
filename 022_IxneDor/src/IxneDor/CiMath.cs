namespace IxneDor
{
    /// <summary>
    /// Calculations on trading results.
    /// </summary>
    public static class CiMath
    {
        /// <summary>
        /// Finds the largest fall of the equity curve from a previous peak: in money and relative to
        /// that peak (a fraction; only peaks above zero count for it). Both are zero for a curve that never falls.
        /// </summary>
        public static void GetMaximalDrawdown(decimal[] equityCurve, out decimal maximalDrawdown, out decimal maximalRelativeDrawdown)
        {
            maximalDrawdown = 0m;
            maximalRelativeDrawdown = 0m;
            if (equityCurve == null || equityCurve.Length == 0)
            {
                return;
            }

            var peak = equityCurve[0];
            foreach (var equity in equityCurve)
            {
                if (equity > peak)
                {
                    peak = equity;
                    continue;
                }

                var drawdown = peak - equity;
                if (drawdown > maximalDrawdown)
                {
                    maximalDrawdown = drawdown;
                }

                if (peak > 0m && drawdown / peak > maximalRelativeDrawdown)
                {
                    maximalRelativeDrawdown = drawdown / peak;
                }
            }
        }
    }
}
