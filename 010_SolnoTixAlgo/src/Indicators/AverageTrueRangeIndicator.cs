/*
 * Computes an Average True Range: each bar's true range is written to TR, then smoothed over
 * Period values into the plotted ATR output by either Wilders smoothing or a simple moving
 * average, depending on SmoothingType. OnInitialize must run first, because it creates the high,
 * low and close series that OnCalculate reads for each index.
 */
using System;

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Average True Range (ATR)", "{039DC49F-AC7B-4256-A3E5-69C708BF2FC6}", Format = "ATR (%Period%,%SmoothingType%) = %ATR%", IsOverlay = false,
        Description =
@"
Average True Range (ATR)

Overview

Introduced by Welles Wilder in his book ""New Concepts in Technical Trading Systems"" (1978), the Average True Range (ATR) is a measure of a trading instrument's volatility. It measures the degree of price movement, not the direction or duration of the price movement.

Interpretation

Wilder stated that high ATR values often indicated market bottoms after a sell-off, while low ATR values typically indicated extended periods of sideways price movement (such as those found at tops and after consolidation periods). The Average True Range can be interpreted using the same techniques that are used with the other volatility indicators. 

Calculation

The True Range is first calculated using the greatest of the following: 

- Difference between the current high and the current low

- Difference between the previous closing price and the current high

- Difference between the previous closing price and the current low

The Average True Range is then formulated by adding smoothing to the True Range. The True Range can be smoothed using a variety of techniques to create the final Average True Range indicator In AT Pro, the user may select Wilders Smoothing (default) or a simple moving average smoothing which are the two most common smoothing methods used to calculate the ATR.
")]
    public class AverageTrueRangeIndicator : Indicator
    {
        // Close, high and low price series, created once in OnInitialize and read for each bar in
        // OnCalculate.
        IDataSeries _c, _h, _l;

        [Parameter("Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Parameter("Smoothing Type", ParameterType.Enumeration, DefaultValue = SmoothingType.Wilders)]
        public SmoothingType SmoothingType { get; set; }

        [Output("ATR", Style = LineStyle.Dash, Color = OutputColor.Blue, Thickness = 1)]
        public IIndicatorDataSeries ATR { get; set; }

        // Holds the true range for each bar; it has no Output attribute and serves as the input
        // series that the smoothing call reads back.
        public IIndicatorDataSeries TR { get; set; }

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _c = CreateSeries(DataSeriesType.Close);
            _l = CreateSeries(DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {
            // The close at index + 1 serves as the prior close in the true-range formula.
            var c0 = _c[index + 1];

            // Taking the larger of prior close and high, and the smaller of prior close and low,
            // yields the greatest of the three differences in one subtraction: prior close 10,
            // high 12, low 11 gives 12 - 10 = 2.
            var h = Math.Max(c0, _h[index]);
            var l = Math.Min(c0, _l[index]);

            this.TR[index] = h - l;
            // TR[index] has to be written before this line, because both smoothing calls read the
            // TR series up to index; any SmoothingType other than Wilders falls through to the
            // simple moving average.
            this.ATR[index] = (int)this.SmoothingType == (int)SmoothingType.Wilders ? Indicators.Wilders(index, TR, Period) : Indicators.Mov(index, TR, Period, MovingAverageType.Simple);
        }
    }
}
