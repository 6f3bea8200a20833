/*
 * Computes a 0..100 relative-strength style oscillator from a four-stage recursive filter of the
 * chosen price. L0 blends the price with its own previous value, weighting the previous value by
 * DampingFactor. L1 to L3 each combine the stage above at this bar, that stage's earlier value
 * through Ref, and their own previous value. The upward gaps between neighbouring stages are
 * summed into cu and the downward gaps into cd. Lrsi is then the share cu / (cu + cd) scaled by
 * 100.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Ehlers Laguerre Relative Strength Index", "{b069556e-4848-47dc-a5b0-9e9fa174a9cd}", Format = "Ehlers Laguerre RSI (%Price%,%DampingFactor%) = %LRSI%", IsOverlay = false, Description = @"
Ehlers Laguerre Relative Strength Index

Overview

The Laguerre Relative Strength Index was introduced by John Ehlers in his book Cybernetic Analysis for Stocks and Futures. It uses a 4-Element Laguerre filter to provide a time warp such that the low frequency components are delayed much more than the high frequency components. This enables much smoother filters to be created using shorter amounts of data.

The only parameter to optimize is a damping gamma factor, usually 0.5 to 0.85, to best suit your data.

This implementation of the Laguerre RSI has been normalized to a scale of 0-100 rather than the original 0-1 scale.

A typical use of the Laguerre RSI is to buy after it crosses back over the 20% level and sell after it crosses back down through the 80% level.
    ")]
    [LevelLine(80, Style = LineStyle.Dot, Color = OutputColor.Red)]
    [LevelLine(20, Style = LineStyle.Dot, Color = OutputColor.Red)]
    public class EhlersLaguerreRelativeStrengthIndexIndicator : Indicator
    {
        /// <summary>
        /// Unplotted filter stages. Each stage reads the one above it at the same index, so L0
        /// through L3 must be computed in that order within a bar.
        /// </summary>
        public IIndicatorDataSeries L0 { get; set; }
        public IIndicatorDataSeries L1 { get; set; }
        public IIndicatorDataSeries L2 { get; set; }
        public IIndicatorDataSeries L3 { get; set; }

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        /// <summary>
        /// Used as gamma. Larger values give each stage's previous value more weight and the new
        /// input less, within the 0.5..0.85 bounds.
        /// </summary>
        [Parameter("Damping Factor", ParameterType.Double, DefaultValue = 0.5, MinValue = 0.5, MaxValue = 0.85)]
        public double DampingFactor { get; set; }

        [Output("LRSI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries Lrsi { get; set; }

        private IDataSeries _price;

        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            double gamma = DampingFactor;

            // Example: gamma 0.5, price 100 and previous L0 90 give 0.5 * 100 + 0.5 * 90 = 95.
            L0[index] = (1 - gamma) * _price[index] + gamma * All.Prev(L0, index, 0);
            L1[index] = -gamma * L0[index] + ((IAnalysisToolsUtility)All).Ref(L0, index, -1) + gamma * All.Prev(L1, index, 0);
            L2[index] = -gamma * L1[index] + ((IAnalysisToolsUtility)All).Ref(L1, index, -1) + gamma * All.Prev(L2, index, 0);
            L3[index] = -gamma * L2[index] + ((IAnalysisToolsUtility)All).Ref(L2, index, -1) + gamma * All.Prev(L3, index, 0);

            // cu sums only the positive steps between neighbouring stages, and cd sums the
            // negative steps as positive amounts, so both are at least 0. Example: L0..L3 = 10, 8,
            // 9, 7 gives cu = 2 + 0 + 2 = 4 and cd = 0 + 1 + 0 = 1.
            double cu = (L0[index] > L1[index] ? L0[index] - L1[index] : 0) + (L1[index] > L2[index] ? L1[index] - L2[index] : 0) + (L2[index] > L3[index] ? L2[index] - L3[index] : 0);
            double cd = (L0[index] < L1[index] ? L1[index] - L0[index] : 0) + (L1[index] < L2[index] ? L2[index] - L1[index] : 0) + (L2[index] < L3[index] ? L3[index] - L2[index] : 0);

            // When cu and cd are both 0, the -1 marker stands in for the denominator, so the next
            // line can avoid dividing by zero.
            double den = cu + cd == 0 ? -1 : cu + cd;

            // A flat filter therefore reads 0. Otherwise the example above gives 100 * 4 / 5 = 80.
            Lrsi[index] = den == -1 ? 0 : 100 * cu / den;
        }
    }
}
