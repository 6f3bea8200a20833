/*
 * Computes both Aroon lines for each bar from the high and low price series. OnInitialize creates
 * the two series once, and OnCalculate then fills AroonUp and AroonDown at the given index. It
 * does this from the bar counts that AnalysisTools.hhvbars and llvbars return over a window of
 * Period + 1 bars. The dotted level lines at 30, 50 and 70 sit on the same 0 to 100 scale as the
 * outputs.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Aroon Indicator", "{CAD2B685-91C3-4D86-A138-B781C014DB75}", IsOverlay = false, Format = "Aroon Up (%Period%) = %AroonUp%\nAroon Down (%Period%) = %AroonDown%",
        Description = "\nAroon Indicator\n\nOverview\n\nThe Aroon indicator was developed by Tushar Chande in 1995. The Aroon indicator attempts to determine if a trading instrument is trending or not as well as define how strong the trend is. Since Chande designed this indicator to reveal the beginning of a new trend, he named it \"Aroon\" which means \"Dawn's Early Light\" in Sanskrit.\n\nThe Aroon indicator is constructed with two lines - Aroon(Up) and Aroon(Down). Aroon(up) is the amount of time (on a percentage basis) that has elapsed between the start of the time period and the point at which the highest price during that time period occurred. If the trading instrument is setting a new low for the given time period, Aroon(up) will be zero. However, if the trading instrument closes higher than it has during the rest of the time period, Aroon(up) will be +100. For each subsequent period that passes without another new high, Aroon(up) moves down by an amount equal to (1 / # of periods) x 100.\n\nTechnically, the formula for Aroon(up) is:\n   [ [ (# of periods) - (# of periods since highest high during that time) ] / (# of periods) ] x 100\n\nFor example, consider plotting a 10-period Aroon(up) line on a daily chart. If the highest price for the past ten days occurred 6 days ago (4 days since the start of the time period), Aroon(up) for today would be equal to ((10-6)/10) x 100 = 40. If the lowest price in that same period happened yesterday (i.e. on day 9), Aroon(down) for today would be 90.\n\nAroon(down) is calculated in just the opposite manner, looking for new lows instead of new highs. When a new low is set, Aroon(down) is equal to +100. If the stock is setting a new high for the given time period, Aroon(down) will be zero. And so on...\n\nThe formula for Aroon(down) is:\n   [ [ (# of periods) - (# of periods since lowest low during that time) ] / (# of periods) ] x 100\n\nInterpretation \n\nChande states that when Aroon(up) and Aroon(down) are in close proximity to each other and descending lower that the market is consolidating and no strong trend is evident. Aroon(up) dipping below 50 indicates that the current trend's upward momentum is gone. Similarly, Aroon(down) dipping below 50 indicates that the current trend's downward momentum is gone. Values above 70 indicate a strong trend in the same direction as the Aroon (up or down). Values below 30 indicate a strong trend in the opposite direction.\n")]
    [LevelLine(30, Style = LineStyle.Dot)]
    [LevelLine(50, Style = LineStyle.Dot)]
    [LevelLine(70, Style = LineStyle.Dot)]
    public class AroonIndicator : Indicator
    {
        // High-price series read by OnCalculate; it stays null until OnInitialize has run, so that
        // call has to come first.
        IDataSeries _hSeries;
        // Low-price series, created alongside the high series and read only for the Aroon Down
        // line.
        IDataSeries _lSeries;
        // Lookback length and divisor of both lines; the declared minimum of 1 keeps the divisor
        // in OnCalculate above zero.
        [Parameter("Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 100)]
        public int Period { get; set; }
        [Output("Aroon Up", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries AroonUp { get; set; }
        [Output("Aroon Down", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries AroonDown { get; set; }
        protected override void OnInitialize()
        {
            _hSeries = CreateSeries(DataSeriesType.High);
            _lSeries = CreateSeries(DataSeriesType.Low);
        }
        protected override void OnCalculate(int index)
        {
            // The count from hhvbars is subtracted from Period and scaled to percent. The cast to
            // double keeps the division from truncating, since (10 - 6) / 10 in integer math would
            // give 0. With Period 10 and a count of 6 this gives (10 - 6) / 10 * 100 = 40. A count
            // of 0 gives 100, and a count of 10 gives 0.
            AroonUp[index] = ((Period - AnalysisTools.hhvbars(_hSeries, index, Period + 1)) / (double) Period) * 100;
            // Same formula as Aroon Up, but on the low series with llvbars, so a count of 0 from
            // llvbars yields 100.
            AroonDown[index] = ((Period - AnalysisTools.llvbars(_lSeries, index, Period + 1)) / (double) Period) * 100;
        }
    }
}
