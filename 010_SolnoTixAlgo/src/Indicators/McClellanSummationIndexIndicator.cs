/*
 * Produces a summation line for the same short-minus-long oscillator used by the histogram
 * indicator. Each bar's difference of two MAType averages of the chosen price is stored in Diff,
 * and All.Cum is applied to Diff up to the current index.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Dash)]
    [Indicator("McClellan Summation Index", "{00512206-9AAA-4835-BA30-41E9DB0FA584}", Description =
@"
McClellan Summation Index

Overview

The McClellan Summation Index, developed by Sherman and Marian McClellan, is a long-term version of their McClellan Oscillator that is better suited to help identify potential major trend reversals.

The McClellan Oscillator is a market breadth indicator that is based on the smoothed difference between the numbers of advancing/declining statistics. In depth coverage of the McClellan Oscillator is provided in their book “Patterns for Profit”.

Interpretation

The Summation Index is interpreted in much the same as the McClellan Oscillator is. Please refer to the McClellan Oscillator's Notes for additional details.
", Format = "McClellan Sum. Index (%PriceType%,%ShortPeriod%,%LongPeriod%,%MAType%) = %McClSumIndex%", IsOverlay = false)]
    public class McClellanSummationIndexIndicator : Indicator
    {
        private IDataSeries _price;

        [Parameter("Short MA Periods", ParameterType.Integer, DefaultValue = 19, MinValue = 1)]
        public int ShortPeriod { get; set; }
        [Parameter("Long MA Periods", ParameterType.Integer, DefaultValue = 39, MinValue = 1)]
        public int LongPeriod { get; set; }

        [Parameter("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType MAType { get; set; }

        /// <summary>
        /// Plotted as a histogram around the zero level line declared on the class.
        /// </summary>
        [Output("(Sum Index)", Color = OutputColor.DarkBlue, Thickness = 1, Style = LineStyle.Histogram)]
        public IIndicatorDataSeries McClSumIndex { get; set; }

        /// <summary>
        /// Per-bar oscillator values, kept as a series because All.Cum reads across Diff rather
        /// than a single value.
        /// </summary>
        public IIndicatorDataSeries Diff { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            // Diff[index] is written first so All.Cum sees the current bar; for example, averages
            // of 105 and 100 store 5 here.
            Diff[index] = All.Mov(index, _price, ShortPeriod, MAType) - All.Mov(index, _price, LongPeriod, MAType);
            McClSumIndex[index] = All.Cum(Diff, index);
        }
    }
}
