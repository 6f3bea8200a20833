/*
 * Computes Average True Range. OnCalculate first stores each bar's true range in TR, then smooths
 * that series over Period. The smoothing is either Wilder's method or a simple moving average,
 * chosen by SmoothingType.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Average True Range (ATR)", "{039DC49F-AC7B-4256-A3E5-69C708BF2FC6}", Format = "ATR (%Period%,%SmoothingType%) = %ATR%", IsOverlay = false, Description = "\nAverage True Range (ATR)\n\nOverview\n\nIntroduced by Welles Wilder in his book \"New Concepts in Technical Trading Systems\" (1978), the Average True Range (ATR) is a measure of a trading instrument's volatility. It measures the degree of price movement, not the direction or duration of the price movement.\n\nInterpretation\n\nWilder stated that high ATR values often indicated market bottoms after a sell-off, while low ATR values typically indicated extended periods of sideways price movement (such as those found at tops and after consolidation periods). The Average True Range can be interpreted using the same techniques that are used with the other volatility indicators. \n\nCalculation\n\nThe True Range is first calculated using the greatest of the following: \n\n- Difference between the current high and the current low\n\n- Difference between the previous closing price and the current high\n\n- Difference between the previous closing price and the current low\n\nThe Average True Range is then formulated by adding smoothing to the True Range. The True Range can be smoothed using a variety of techniques to create the final Average True Range indicator In AT Pro, the user may select Wilders Smoothing (default) or a simple moving average smoothing which are the two most common smoothing methods used to calculate the ATR.\n")]
    public class AverageTrueRangeIndicator : Indicator
    {
        // Price series created in OnInitialize and read by OnCalculate, which needs them set
        // first.
        IDataSeries _c, _h, _l;
        [Parameter("Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }
        [Parameter("Smoothing Type", ParameterType.Enumeration, DefaultValue = SmoothingType.Wilders)]
        public SmoothingType SmoothingType { get; set; }
        [Output("ATR", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries ATR { get; set; }
        // Intermediate series with no Output attribute; it must hold the current bar's value
        // before the smoothing call reads it.
        public IIndicatorDataSeries TR { get; set; }
        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _c = CreateSeries(DataSeriesType.Close);
            _l = CreateSeries(DataSeriesType.Low);
        }
        protected override void OnCalculate(int index)
        {
            // The close at index + 1 is taken as the previous bar's close.
            var previousClose = _c[index + 1];
            var trueHigh = Math.Max(previousClose, _h[index]);
            var trueLow = Math.Min(previousClose, _l[index]);
            // Widening the bar by the previous close lets gaps count. A previous close of 50 with
            // high 48 and low 46 gives 50 - 46 = 4, rather than the 2 of high minus low.
            TR[index] = trueHigh - trueLow;
            // Any SmoothingType other than Wilders falls to the simple moving average branch;
            // Wilders is the declared default.
            ATR[index] = SmoothingType == SmoothingType.Wilders ? Indicators.Wilders(index, TR, Period) : Indicators.Mov(index, TR, Period, MovingAverageType.Simple);
        }
    }
}
