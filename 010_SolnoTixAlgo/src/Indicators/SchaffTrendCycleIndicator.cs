/*
 * Computes the Schaff Trend Cycle in three chained steps per bar. First comes a MACD-like gap
 * between a short and a long Wilders average of the chosen price. Next, a 0–100 stochastic of that
 * gap is taken over Cycle bars, and finally a Wilders smoothing of the stochastic is applied over
 * half of Cycle. Each step reads the series the step before wrote at the same index, so the
 * assignments in OnCalculate must keep their order. OnInitialize must run first to bind _price.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// Schaff Trend Cycle Indicator.
    /// </summary>
    [LevelLine(20, Color = OutputColor.Blue, Style = LineStyle.Dash)]
    [LevelLine(80, Color = OutputColor.Blue, Style = LineStyle.Dash)]
    [LevelLine(30, Color = OutputColor.Blue, Style = LineStyle.Dash)]
    [Indicator("Schaff Trend Cycle", "{a0a17ed9-1ddc-4b53-8169-6cc5c2600ab9}", Format = "Schaff Trend Cycle (%price%,%Sh%,%Lg%,%Cycle%) = %STCycle%", IsOverlay = false, Description = @"
Schaff Trend Cycle

Overview

Developed by Doug Schaff in the 1990's, the Schaff Trend Cycle bases its method on the fact that trends, like price, exhibit repeating high and low patterns (cycles). This indicator is a modified MACD line run through a modified stochastic algorithm smoothed with Wilders' smoothing to calculate the final STC indicator.

Interpretation

The Schaff Trend Cycle uses three inputs:

Sh:  Shorter-term Exponential Moving Average. 
Default:  23.

Lg:  Longer-term Exponential Moving Average.
Default:  50.

Cycle:  Set at half the cycle length. 
Default:  10.

The Schaff Trend Cycle helps to identify:

1. Direction a Trend Cycle is moving.
2. Tops and Bottoms within a Trend Cycle.

When the Schaff Trend Cycle Indicator is declining, the trend cycle is falling and prices tend to stabilize or follow the cycle down. When the STC is rising, the trend cycle is rising and prices tend to stabilize or follow the cycle higher.
")]
    [LevelLine(70, Color = OutputColor.Blue, Style = LineStyle.Dash)]
    public class SchaffTrendCycleIndicator : Indicator
    {
        /// <summary>
        /// Typical price by default; it feeds both Wilders averages behind Mcd.
        /// </summary>
        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.TypicalPrice)]
        public DataSeriesType Price { get; set; }

        [Parameter("Short-Term Periods", ParameterType.Integer, DefaultValue = 23)]
        public int Sh { get; set; }

        [Parameter("Long-Term Periods", ParameterType.Integer, DefaultValue = 50)]
        public int Lg { get; set; }

        /// <summary>
        /// Used whole as the stochastic window and halved for the final smoothing.
        /// </summary>
        [Parameter("Schaff Cycle Periods", ParameterType.Integer, DefaultValue = 10)]
        public int Cycle { get; set; }

        [Output("(STC)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries StCycle { get; set; }

        /// <summary>
        /// Working series: short-term minus long-term Wilders average of the price.
        /// </summary>
        public IIndicatorDataSeries Mcd { get; set; }

        /// <summary>
        /// Working series: where Mcd sits within its Cycle-bar high and low, scaled 0–100.
        /// </summary>
        public IIndicatorDataSeries St { get; set; }

        /// <summary>
        /// Bound in OnInitialize from the Price choice.
        /// </summary>
        private IDataSeries _price;

        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            Mcd[index] = All.Wilders(index, _price, Sh) - All.Wilders(index, _price, Lg);

            // Spread of Mcd over the last Cycle bars; zero when Mcd has not moved in that window.
            var range = All.HHV(Mcd, index, Cycle) - All.LLV(Mcd, index, Cycle);
            // Example: high 4, low −2, Mcd 1 gives (1 + 2) / 6 · 100 = 50. A zero range has no
            // position within it, so the previous St is carried, with 0 as the fallback given to
            // All.Prev.
            St[index] = range != 0 ? ((Mcd[index] - All.LLV(Mcd, index, Cycle)) / range) * 100 : All.Prev(St, index, 0);

            // Cycle / 2 is integer division, so 10 and 11 both smooth over 5 bars.
            StCycle[index] = All.Wilders(index, St, Cycle / 2);
        }
    }
}
