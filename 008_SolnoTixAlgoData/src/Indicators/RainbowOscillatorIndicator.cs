/*
 * Plots a rainbow oscillator from a chosen price series. It takes one moving average of price,
 * then nine more moving averages, each of the line before it, giving ten lines per bar. _price is
 * assigned only in OnInitialize, so that must run before OnCalculate reads it. On each bar the ten
 * values are sorted to find their lowest and highest. The band width, from that spread, and the
 * distance of price from the lines' mean are each divided by the price range over the last Rbop
 * bars and multiplied by 100.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using System.Collections.Generic;
using System.Linq;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Rainbow Oscillator", "{fcaa5375-d378-446e-bcf2-3796f6dddd3b}", IsOverlay = false, Format = "Rainbow Osc. (%prc%,%periods%,%mat%,%recperiods%,%recmat%,%rbop%)\nOsc. = %RBOsc%, Upper = %RBUpperBand%, Lower = %RBLowerBand%", Description = "\nRainbow Oscillator\n\nOverview\n\nThe Rainbow Charts and Rainbow Oscillator indicators were created by Mel Widner, Ph.D. and originally introduced in the July 1997 issue of Stocks and Commodities magazine. \n\nThe Rainbow Charts indicator is trend-following indicator. The basis of the Rainbow Charts indicator is a 2-period simple moving average. Recursive smoothing is then applied to the original moving average thereby creating 9 additional moving averages; each new moving average is based on the previous moving average. Through this use of recursive smoothing a full spectrum of trends is created that, when plotted using continuous colors, have the appearance of a rainbow. \n\nThe Rainbow Oscillator is also a trend-following indicator that is based on the same calculations used to create the Rainbow Charts. The Rainbow Oscillator is derived from a consensus of the Rainbow Charts trends. It defines the highest high and lowest low of those moving averages to create an oscillator and bandwidth lines based on those calculations.\n\nInterpretation\n\nOne simple interpretation of the Rainbow Charts indicator is: \n\nWhen the market is rising and the trend is up, the least smoothed line is at the top of the Rainbow (the red line) and the most smoothed line is at the bottom of the Rainbow (the violet line). When the market is declining and the trend is down the order of the Rainbow is reversed; the most smoothed line is at the bottom and the least smoothed line is at the top.\n\nAs the underlying market price moves up or down, the moving averages follow and cross in sequence as the move continues. Price moves away from the Rainbow are seen as potential trend continuations leading to a greater Rainbow width, while price moves towards (or into) the Rainbow are seen as potential reversals leading to a contraction of the Rainbow width. The depth that price penetrates into the Rainbow can be used to judge the strength of the move.\n\nImplementation\n\nThe Price, Periods, and MA Type inputs of the initial trend line (moving average) have been parameterized to allow the user full customization of the Rainbow Charts indicator. The Rainbow Oscillator also allows the user to adjust the Oscillator Periods for further customization of that indicator. However, in both indicators the recursive smoothing for the additional trend lines (moving averages) remains as a 2-period simple moving average of the previous moving average.\n")]
    [LevelLine(30, Color = OutputColor.Red, Style = LineStyle.Dash)]
    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Dash)]
    [LevelLine(-30, Color = OutputColor.Red, Style = LineStyle.Dash)]
    public class RainbowOscillatorIndicator : Indicator
    {
        // Chooses which price series CreateSeries builds in OnInitialize. Every average and the
        // HHV/LLV range are taken over that one series.
        [Parameter("Rainbow Charts Price", (ParameterType.Enumeration), DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Prc { get; set; }

        // Length of the first average, Ma, which is the only one that smooths price directly.
        [Parameter("Rainbow Charts Periods", (ParameterType.Integer), DefaultValue = 2)]
        public int Periods { get; set; }

        // Type of that first average; the nine later averages use RecMat instead.
        [Parameter("Rainbow Charts Type", (ParameterType.Enumeration), DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mat { get; set; }

        // Length used by each of the nine recursive averages R1 to R9. Each applies it to the line
        // before, never to price.
        [Parameter("Rainbow Charts Recursive Smoothing Periods", (ParameterType.Integer), DefaultValue = 2)]
        public int RecPeriods { get; set; }

        [Parameter("Rainbow Charts Recursive Smoothing MA Type", (ParameterType.Enumeration), DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType RecMat { get; set; }

        // Lookback for the highest and lowest price whose difference divides both the bands and
        // the oscillator; the default is 10.
        [Parameter("Rainbow Oscillator Periods", (ParameterType.Integer), DefaultValue = 10)]
        public int Rbop { get; set; }

        [Output("(RB Oscillator)", Color = OutputColor.Orange, Style = LineStyle.DashDotDot, Thickness = 2)]
        public IIndicatorDataSeries RboSc { get; set; }

        [Output("(RB Lower Band)", Color = OutputColor.LightRed, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries RbLowerBand { get; set; }

        [Output("(RB Upper Band)", Color = OutputColor.LightRed, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries RbUpperBand { get; set; }

        // Ma and R1 to R9 carry no Output attribute. They keep each smoothing stage bar by bar so
        // that the next stage's All.Mov call can read it back as a whole series.
        public IIndicatorDataSeries Ma { get; set; }
        public IIndicatorDataSeries R1 { get; set; }
        public IIndicatorDataSeries R2 { get; set; }
        public IIndicatorDataSeries R3 { get; set; }
        public IIndicatorDataSeries R4 { get; set; }
        public IIndicatorDataSeries R5 { get; set; }
        public IIndicatorDataSeries R6 { get; set; }
        public IIndicatorDataSeries R7 { get; set; }
        public IIndicatorDataSeries R8 { get; set; }
        public IIndicatorDataSeries R9 { get; set; }
        // Lowest and highest of the ten rainbow values for the bar, filled after the sort and used
        // only by the bands.
        public IIndicatorDataSeries RMin { get; set; }
        public IIndicatorDataSeries RMax { get; set; }

        private IDataSeries _price;

        protected override void OnInitialize()
        {
            // Turns the Prc choice into the series that every calculation in OnCalculate reads.
            _price = CreateSeries(Prc);
        }

        protected override void OnCalculate(int index)
        {
            // The ten lines form a chain: each All.Mov call reads the series written one line
            // above at this same index. These assignments must keep this order, since moving R1
            // above Ma would smooth a value not yet set for this bar.
            Ma[index] = All.Mov(index, _price, Periods, Mat);
            R1[index] = All.Mov(index, Ma, RecPeriods, RecMat);
            R2[index] = All.Mov(index, R1, RecPeriods, RecMat);
            R3[index] = All.Mov(index, R2, RecPeriods, RecMat);
            R4[index] = All.Mov(index, R3, RecPeriods, RecMat);
            R5[index] = All.Mov(index, R4, RecPeriods, RecMat);
            R6[index] = All.Mov(index, R5, RecPeriods, RecMat);
            R7[index] = All.Mov(index, R6, RecPeriods, RecMat);
            R8[index] = All.Mov(index, R7, RecPeriods, RecMat);
            R9[index] = All.Mov(index, R8, RecPeriods, RecMat);

            // Snapshot of the ten lines at this bar only, so the list always holds exactly ten
            // values.
            List<double> rainbow = new List<double>
            {
                Ma[index],
                R1[index],
                R2[index],
                R3[index],
                R4[index],
                R5[index],
                R6[index],
                R7[index],
                R8[index],
                R9[index]
            };

            // Sort is ascending, so position 0 is the lowest line and Count - 1, which is 9, is
            // the highest, however the lines have crossed.
            rainbow.Sort();
            RMin[index] = rainbow[0];
            RMax[index] = rainbow[rainbow.Count - 1];

            // Both bands come from the spread between the highest and lowest of the ten rainbow
            // averages, scaled by the price range over the last Rbop bars. Since RMin is never
            // above RMax, the lower band is always zero or negative and the upper band is its
            // negation. For example, RMin 99, RMax 101 and a range of 10 give -20 on the lower band
            // and 20 on the upper.
            RbLowerBand[index] = 100 * MathUtility.Div(RMin[index] - RMax[index], All.HHV(_price, index, Rbop) - All.LLV(_price, index, Rbop));
            // The upper band mirrors the lower band around zero, so the pair always sits at plus
            // and minus the same scaled width.
            RbUpperBand[index] = -RbLowerBand[index];
            // The rainbow sum is divided by the ten lines summed, so this is the mean of the
            // rainbow whatever Rbop is. Changing Rbop shifts only the range. For example, price
            // 105, rainbow sum 1000 and a range of 20 give
            // 100 * (105 - 100) / 20 = 25.
            RboSc[index] = 100 * MathUtility.Div(_price[index] - MathUtility.Div(rainbow.Select(x => x).Sum(), rainbow.Count), All.HHV(_price, index, Rbop) - All.LLV(_price, index, Rbop));
        }
    }
}
