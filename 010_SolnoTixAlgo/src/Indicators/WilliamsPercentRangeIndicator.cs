/*
 * Computes Williams %R: where the close sits within the highest-high to lowest-low range of the
 * last Periods bars, scaled from 0 at the top to -100 at the bottom. Reference lines are drawn at
 * -20 and -80.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// Williams Percent Range (%R)
    /// </summary>
    [LevelLine(-80.0, Style = LineStyle.Dot, Color = OutputColor.Red)]

    [Indicator("Williams Percent Range (%R)", "{6efa2cb8-0a71-4389-82dd-ec9509d10fba}",
    Format = "Williams R (%Periods%) = %R%",
    IsOverlay = false,
    Description = @"
Williams %R

Overview

Developed by Larry Williams, the Williams %R (pronounced percent R) indicator is a momentum oscillator used to measure overbought and oversold levels. It's very similar to the Stochastic Oscillator except that the %R is plotted upside-down on a negative scale from 0 to -100 and has no internal smoothing. 

The %R defines the relationship of the close price relative to the High-Low range over n-Periods. The nearer the close price is to the highest high of the range the nearer to zero the reading will be. Alternatively, the nearer the close price is to the lowest low of the range the nearer to -100 the reading will be. If the close price equals the highest high of the range the reading will be 0; if the close price equals the lowest low of the range to reading will be -100.

Interpretation

As an overbought/oversold indicator, Williams %R values from 0 to -20 are considered overbought while values from -80 to -100 are considered oversold. An interesting phenomenon of the %R indicator is its uncanny ability to anticipate a reversal in the underlying trading instrument's price.
")]
    [LevelLine(-20.0, Style = LineStyle.Dot, Color = OutputColor.Red)]
    public class WilliamsPercentRangeIndicator : Indicator
    {
        private IDataSeries _h;
        private IDataSeries _l;
        private IDataSeries _c;

        /// <summary>
        /// Periods is the window for both the highest high and the lowest low.
        /// </summary>
        [Parameter("Periods", ParameterType.Integer, DefaultValue = 14)]
        public int Periods
        { get; set; }

        [Output("(%R)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries R
        { get; set; }

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            _c = CreateSeries(DataSeriesType.Close);
        }

        protected override void OnCalculate(int index)
        {
            double arg1 = All.HHV(_h, index, Periods);
            // Example: high 110, low 90 and close 105 give (110 − 105) / (110 − 90) · -100 = -25.
            // A close at the highest high gives 0, and a close at the lowest low gives -100. If
            // the window's high equals its low, the denominator is zero and the result depends on
            // Div.
            R[index] = (arg1 - _c[index]).Div(arg1 - All.LLV(_l, index, Periods)) * -100;
        }
    }
}
