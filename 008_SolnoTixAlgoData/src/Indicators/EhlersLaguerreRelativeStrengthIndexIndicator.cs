/*
 * Computes the Laguerre RSI on a 0 to 100 scale. Each bar, OnCalculate runs price through four
 * chained filter stages, L0 to L3. Every stage reads its own previous value, and L1 to L3 also
 * read the current and previous values of the stage before. It then sums the up and down steps
 * between adjacent stages to form the ratio. The stage series are unmarked properties that carry
 * state across bars, and gamma comes from DampingFactor.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Ehlers Laguerre Relative Strength Index", "{b069556e-4848-47dc-a5b0-9e9fa174a9cd}",
    Format = "Ehlers Laguerre RSI (%Price%,%DampingFactor%) = %LRSI%",
    IsOverlay = false,
    Description = @"
Ehlers Laguerre Relative Strength Index

Overview

The Laguerre Relative Strength Index was introduced by John Ehlers in his book Cybernetic Analysis for Stocks and Futures. It uses a 4-Element Laguerre filter to provide a time warp such that the low frequency components are delayed much more than the high frequency components. This enables much smoother filters to be created using shorter amounts of data.

The only parameter to optimize is a damping gamma factor, usually 0.5 to 0.85, to best suit your data.

This implementation of the Laguerre RSI has been normalized to a scale of 0-100 rather than the original 0-1 scale.

A typical use of the Laguerre RSI is to buy after it crosses back over the 20% level and sell after it crosses back down through the 80% level.
    ")]
    [LevelLine(80.0, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [LevelLine(20.0, Style = LineStyle.Dash, Color = OutputColor.Red)]
    public class EhlersLaguerreRelativeStrengthIndexIndicator : Indicator
    {
        IDataSeries _price;

        /// <summary>
        /// Filter stages in chain order. Each is written at this index before the next stage reads
        /// it.
        /// </summary>
        public IIndicatorDataSeries L0 { get; set; }
        public IIndicatorDataSeries L1 { get; set; }
        public IIndicatorDataSeries L2 { get; set; }
        public IIndicatorDataSeries L3 { get; set; }

        [Parameter("Price", DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        /// <summary>
        /// Gamma, limited to 0.5 through 0.85. Higher values give the previous filter state more
        /// weight in every stage.
        /// </summary>
        [Parameter("Damping Factor", ParameterType.Double, DefaultValue = 0.5, MinValue = 0.5, MaxValue = 0.85)]
        public double DampingFactor { get; set; }

        [Output("LRSI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Teal)]
        public IIndicatorDataSeries Lrsi { get; set; }

        protected override void OnInitialize()
        {
            _price = this.CreateSeries(this.Price);
        }

        protected override void OnCalculate(int index)
        {
            var gamma = this.DampingFactor;

            //4-Element Laguerre filter
            L0[index] = (1 - gamma) * _price[index] + gamma * All.Prev(L0, index, 0);
            // Each later stage mixes the current value of the stage before it, that stage's
            // previous bar (via Ref with -1), and its own previous value; the Prev calls fall back
            // to 0.
            L1[index] = -gamma * L0[index] + All.Ref(L0, index, -1) + gamma * All.Prev(L1, index, 0);
            L2[index] = -gamma * L1[index] + All.Ref(L1, index, -1) + gamma * All.Prev(L2, index, 0);
            L3[index] = -gamma * L2[index] + All.Ref(L2, index, -1) + gamma * All.Prev(L3, index, 0);

            // cu totals the amounts by which each stage exceeds the next, and cd the amounts by
            // which it falls short, so neither can be negative.
            var cu = (L0[index] > L1[index] ? L0[index] - L1[index] : 0) +
                     (L1[index] > L2[index] ? L1[index] - L2[index] : 0) +
                     (L2[index] > L3[index] ? L2[index] - L3[index] : 0);

            var cd = (L0[index] < L1[index] ? L1[index] - L0[index] : 0) +
                     (L1[index] < L2[index] ? L2[index] - L1[index] : 0) +
                     (L2[index] < L3[index] ? L3[index] - L2[index] : 0);

            var denominator = cu + cd;

            // Since cu and cd cannot be negative, -1 can only appear here as a marker for a zero
            // total. The next line turns that marker into an output of 0 instead of dividing by
            // zero.
            if (denominator == 0) denominator = -1;

            // For cu = 3 and cd = 1, the result is 100 * 3 / 4 = 75.
            Lrsi[index] = denominator == -1 ? 0 : 100 * cu / denominator;
        }
    }
}
