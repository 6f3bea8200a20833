/*
 * Runs a stochastic over the gap between two Wilders averages of price. Mcd is the Sh-bar average
 * minus the Lg-bar average, and St places Mcd within its own high–low range over Cycle bars on a
 * 0–100 scale. StCycle then smooths St with All.Wilders over Cycle / 2 bars. Each step reads the
 * series written by the step before, at this bar and earlier ones, so the three assignments must
 * stay in this order.
 */
using System;
using System.Drawing;
using SolnoTix.Algo.Enums;
using IxneDor.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Utilities;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators 
{
    [IndicatorAttribute("Schaff Trend Cycle", "{a0a17ed9-1ddc-4b53-8169-6cc5c2600ab9}", 
                        Description = @"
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
",
                        Format = "Schaff Trend Cycle (%price%,%Sh%,%Lg%,%Cycle%) = %STCycle%",
                        IsOverlay = false
                        )]
    [LevelLine(80, Style = LineStyle.Dash, Color = OutputColor.Blue)]
    [LevelLine(70, Style = LineStyle.Dash, Color = OutputColor.Blue)]
    [LevelLine(30, Style = LineStyle.Dash, Color = OutputColor.Blue)]
    [LevelLine(20, Style = LineStyle.Dash, Color = OutputColor.Blue)]
    public class SchaffTrendCycleIndicator : Indicator
	{
        IDataSeries _price;

        [ParameterAttribute("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice)]
        public DataSeriesType Price { get; set; }

        [ParameterAttribute("Short-Term Periods", ParameterType.Integer, DefaultValue = 23)]
        public int Sh { get; set; }

        [ParameterAttribute("Long-Term Periods", ParameterType.Integer, DefaultValue = 50)]
        public int Lg { get; set; }

        [ParameterAttribute("Schaff Cycle Periods", ParameterType.Integer, DefaultValue = 10)]
        public int Cycle { get; set; }

        [OutputAttribute("(STC)", Color = OutputColor.DarkRed, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries StCycle { get; set; }

        public IIndicatorDataSeries Mcd { get; set; }

        public IIndicatorDataSeries St { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            // Mcd is positive when the Sh-bar average is above the Lg-bar average. With the
            // defaults 23 and 50, that means the shorter average minus the longer one.
            Mcd[index] = All.Wilders(index, _price, Sh) - All.Wilders(index, _price, Lg);
            // Places the line within its Cycle-bar range as 0 to 100; a flat window makes the
            // range zero, and the previous value is carried (0 on the first bar).
            var range = All.HHV(Mcd, index, Cycle) - All.LLV(Mcd, index, Cycle);
            // Example: HHV 4, LLV −2 and Mcd 1 give range 6 and St = (1 + 2) / 6 × 100 = 50. Mcd
            // at the window high gives 100, and at the low gives 0.
            St[index] = range != 0 ? ((Mcd[index] - All.LLV(Mcd, index, Cycle)) / range) * 100 : All.Prev(St, index, 0);
            // Cycle / 2 is integer division: the default 10 gives 5, 11 also gives 5, and 1 gives
            // 0.
            StCycle[index] = All.Wilders(index, St, (Cycle / 2));
        }
    }
}
