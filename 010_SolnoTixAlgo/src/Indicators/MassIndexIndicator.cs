/*
 * Computes a range-expansion index from high and low prices. Each bar's high-minus-low range is
 * smoothed by a moving average, and that average is smoothed again. The ratio of the first average
 * to the second is then summed over SumPeriods bars. OnInitialize must run before OnCalculate so
 * the high and low series exist. Within each call, Diff, MA1 and Div are written in that order
 * because each later step reads the one before it at the same index.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// This is a trend reversal indicator developed by Donald Dorsey. He describes it in his June 1992 Technical Analysis of Stocks and Commodities article, "The Mass Index." The indicator is intended to generate buy signals when it exceeds 27 and then falls below 26.5. Dorsey suggests using a 25-day simple moving average for the average high---low range.
    /// </summary>
    [LevelLine(27, Color = OutputColor.DarkRed, Style = LineStyle.Dash)]
    [LevelLine(26.5, Color = OutputColor.Red, Style = LineStyle.Dash)]
    [Indicator("Mass Index", "{A7D43BFE-EA56-43A9-8DB5-F92FE5038B42}", Description =
@"
Mass Index

Overview

Developed by Donald Dorsey and described in his article entitled “The Mass Index” in the June 1992 issue of Technical Analysis of Stocks & Commodities magazine, the Mass Index indicator was designed to warn of upcoming trend reversals. It does this by measuring the narrowing and widening of the average range between the high and low prices. As the price range widens the Mass Index increases and as the price range narrows the Mass Index decreases.

The Mass Index is created by calculating an n-periods moving summation (average) of the ratio of two moving averages. The first moving average is divided by a second moving average (which is actually a moving average of the first moving average). The moving averages ratio is then summed over n-periods to calculate the final Mass Index.

Interpretation

According to Dorsey, the “reversal bulge” pattern is the most method of generating potential trading opportunities. A “reversal bulge” occurs when the Mass Index rises above 27 and then declines back below 26.5.

It should be noted that the Mass Index does not indicate market direction. Dorsey suggests using an additional moving average of price to help determine the market direction and classify the “reversal bulge” pattern as a potential buy or sell signal.
", Format = "Mass Index (%maperiod%,%matype%,%sumperiods%) = %MassIndex%", IsOverlay = false)]
    public class MassIndexIndicator : Indicator
    {
        // High and low price series built in OnInitialize; OnCalculate reads them only at the
        // current index.
        private IDataSeries _h;
        private IDataSeries _l;

        [Parameter("MA Periods", ParameterType.Integer, DefaultValue = 9, MinValue = 1)]
        public int MAPeriod { get; set; }

        [Parameter("MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType MAType { get; set; }

        // Number of Div values added together. When ranges hold steady, MA1 and its own average
        // are close and Div sits near 1, so the index hovers near this value (about 25 by
        // default).
        [Parameter("Summation Periods", ParameterType.Integer, DefaultValue = 25, MinValue = 1)]
        public int SumPeriods { get; set; }

        [Output("(Mass)", Color = OutputColor.BlueViolet, Thickness = 2, Style = LineStyle.Solid)]
        public IIndicatorDataSeries MassIndex { get; set; }

        /// <summary>
        /// Diff
        /// </summary>
        public IIndicatorDataSeries Diff { get; set; }

        /// <summary>
        /// MA1
        /// </summary>
        public IIndicatorDataSeries MA1 { get; set; }

        /// <summary>
        /// Div
        /// </summary>
        public IIndicatorDataSeries Div { get; set; }

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {
            Diff[index] = _h[index] - _l[index];
            // MA1 is stored as a series rather than a local because the second average on the next
            // line runs over MA1 itself and needs its earlier values.
            MA1[index] = All.Mov(index, Diff, MAPeriod, MAType);
            double ma2 = All.Mov(index, MA1, MAPeriod, MAType);
            // Worked example: if MA1 is 2.2 and its average is 2.0, Div is 1.1. Widening ranges
            // push MA1 above its average and Div above 1, which raises the sum toward the 27 level
            // line.
            Div[index] = MA1[index] / ma2;
            MassIndex[index] = ((IMathUtility)All).Sum(Div, index, SumPeriods, true);
        }
    }
}
