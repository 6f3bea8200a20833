/*
 * Computes Williams %R for each bar from high, low and close series created in OnInitialize. The
 * value is how far the close sits below the highest high of the last Periods bars, divided by the
 * high-low range of that window and scaled to run from 0 to -100. Fixed reference lines are drawn
 * at -20 and -80.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [IndicatorAttribute("Williams Percent Range (%R)", "{6efa2cb8-0a71-4389-82dd-ec9509d10fba}",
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
    [LevelLine(-20, Style = LineStyle.Dot, Color = OutputColor.Red)]
    [LevelLine(-80, Style = LineStyle.Dot, Color = OutputColor.Red)]
    public class WilliamsPercentRangeIndicator : Indicator
    {
        private IDataSeries _h;
        private IDataSeries _l;
        private IDataSeries _c;

        // Periods has only a default of 14 and no declared bounds. It is passed unchanged to
        // All.HHV and All.LLV as the window length.
        [ParameterAttribute("Periods", DefaultValue = 14)]
        public int Periods
        {
            get;
            set;
        }

        [OutputAttribute("(%R)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.White)]
        public IIndicatorDataSeries R
        {
            get;
            set;
        }

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            _c = CreateSeries(DataSeriesType.Close);
        }

        protected override void OnCalculate(int index)
        {
            // The highest high is kept in a local because both the numerator and the denominator
            // use it.
            double hhv = All.HHV(_h, index, Periods);
            // Example: highest high 50, lowest low 40 and close 42 give (50 - 42) / (50 - 40) =
            // 0.8, and 0.8 * -100 = -80. A close at the highest high gives 0, and one at the
            // lowest low gives -100. A zero range is left to MathUtility.Div.
            R[index] = MathUtility.Div(hhv - _c[index], hhv - All.LLV(_l, index, Periods)) * -100;
        }
    }
}
