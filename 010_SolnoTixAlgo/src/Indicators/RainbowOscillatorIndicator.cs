/*
 * Builds a rainbow oscillator and its bands from ten stacked moving averages of one chosen price
 * series. OnInitialize fixes the price series once. OnCalculate then runs for each bar index: it
 * smooths the price with the user's average type, then smooths that result nine more times in a
 * chain. Finally it compares the spread and the mean of those ten lines with the
 * highest-minus-lowest price range over Rbop bars. The ten intermediate series keep their history
 * between calls, because every chained average reads earlier values of the series it smooths.
 */
using System.Collections.Generic;
using System.Linq;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Rainbow Oscillator", "{fcaa5375-d378-446e-bcf2-3796f6dddd3b}", Format = "Rainbow Osc. (%prc%,%periods%,%mat%,%recperiods%,%recmat%,%rbop%)\nOsc. = %RBOsc%, Upper = %RBUpperBand%, Lower = %RBLowerBand%", IsOverlay = false, Description = @"
Rainbow Oscillator

Overview

The Rainbow Charts and Rainbow Oscillator indicators were created by Mel Widner, Ph.D. and originally introduced in the July 1997 issue of Stocks and Commodities magazine. 

The Rainbow Charts indicator is trend-following indicator. The basis of the Rainbow Charts indicator is a 2-period simple moving average. Recursive smoothing is then applied to the original moving average thereby creating 9 additional moving averages; each new moving average is based on the previous moving average. Through this use of recursive smoothing a full spectrum of trends is created that, when plotted using continuous colors, have the appearance of a rainbow. 

The Rainbow Oscillator is also a trend-following indicator that is based on the same calculations used to create the Rainbow Charts. The Rainbow Oscillator is derived from a consensus of the Rainbow Charts trends. It defines the highest high and lowest low of those moving averages to create an oscillator and bandwidth lines based on those calculations.

Interpretation

One simple interpretation of the Rainbow Charts indicator is: 

When the market is rising and the trend is up, the least smoothed line is at the top of the Rainbow (the red line) and the most smoothed line is at the bottom of the Rainbow (the violet line). When the market is declining and the trend is down the order of the Rainbow is reversed; the most smoothed line is at the bottom and the least smoothed line is at the top.

As the underlying market price moves up or down, the moving averages follow and cross in sequence as the move continues. Price moves away from the Rainbow are seen as potential trend continuations leading to a greater Rainbow width, while price moves towards (or into) the Rainbow are seen as potential reversals leading to a contraction of the Rainbow width. The depth that price penetrates into the Rainbow can be used to judge the strength of the move.

Implementation

The Price, Periods, and MA Type inputs of the initial trend line (moving average) have been parameterized to allow the user full customization of the Rainbow Charts indicator. The Rainbow Oscillator also allows the user to adjust the Oscillator Periods for further customization of that indicator. However, in both indicators the recursive smoothing for the additional trend lines (moving averages) remains as a 2-period simple moving average of the previous moving average.
")]
    [LevelLine(0, Style = LineStyle.Dash, Color = OutputColor.Black)]
    [LevelLine(-30, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [LevelLine(30, Style = LineStyle.Dash, Color = OutputColor.Red)]
    public class RainbowOscillatorIndicator : Indicator
    {
        // Price series chosen by Prc. It is set in OnInitialize and read by every OnCalculate
        // call, so it must exist before the first bar is calculated.
        IDataSeries _price;

        [Parameter("Rainbow Charts Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Prc { get; set; }

        [Parameter("Rainbow Charts Periods", ParameterType.Integer, DefaultValue = 2)]
        public int Periods { get; set; }

        [Parameter("Rainbow Charts Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mat { get; set; }

        [Parameter("Rainbow Charts Recursive Smoothing Periods", ParameterType.Integer, DefaultValue = 2)]
        public int RecPeriods { get; set; }

        [Parameter("Rainbow Charts Recursive Smoothing MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType RecMat { get; set; }

        // Bar count for the highest and lowest price, which scale both the bands and the
        // oscillator into percentages.
        [Parameter("Rainbow Oscillator Periods", ParameterType.Integer, DefaultValue = 10)]
        public int Rbop { get; set; }

        [Output("(RB Oscillator)", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.LightBlue)]
        public IIndicatorDataSeries RboSc { get; set; }

        [Output("(RB Lower Band)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries RbLowerBand { get; set; }

        [Output("(RB Upper Band)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries RbUpperBand { get; set; }

        // First line of the rainbow: the price smoothed over Periods with type Mat. R1 is built
        // from it.
        public IIndicatorDataSeries Ma { get; set; }

        // R1 to R9 each hold a smoothing of the series before them (R1 of Ma, R2 of R1, and so on)
        // with RecPeriods and RecMat, so R9 is the most smoothed of the ten.
        public IIndicatorDataSeries R1 { get; set; }

        public IIndicatorDataSeries R2 { get; set; }

        public IIndicatorDataSeries R3 { get; set; }

        public IIndicatorDataSeries R4 { get; set; }

        public IIndicatorDataSeries R5 { get; set; }

        public IIndicatorDataSeries R6 { get; set; }

        public IIndicatorDataSeries R7 { get; set; }

        public IIndicatorDataSeries R8 { get; set; }

        public IIndicatorDataSeries R9 { get; set; }

        // Lowest and highest of the ten lines at each bar, kept as series and used for the band
        // width.
        public IIndicatorDataSeries RMin { get; set; }
        
        public IIndicatorDataSeries RMax { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(Prc);
        }

        // Order within this method matters: each chained call reads the series written one
        // statement earlier at this same index, so R2 cannot be computed before R1, and so on down
        // the chain.
        protected override void OnCalculate(int index)
        {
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
            // All ten values at this bar go into one list. Its size is always ten, which sets the
            // divisor of the mean used for the oscillator.
            var rlist = new List<double> {Ma[index], R1[index], R2[index], R3[index], R4[index], R5[index], R6[index], R7[index], R8[index], R9[index]};
            // Ascending sort puts the smallest value first and the largest last. For example, 101,
            // 99, 103 become 99, 101, 103, giving RMin 99 and RMax 103.
            rlist.Sort();
            RMin[index] = rlist[0];
            RMax[index] = rlist[rlist.Count-1];
            // RMin minus RMax is never positive, so the lower band is at or below zero.
            // For example a spread of 2 against a price range of 10 gives -20 here and 20 for the
            // upper band.
            RbLowerBand[index] =100*MathUtility.Div(RMin[index]-RMax[index], All.HHV(_price, index, Rbop)-All.LLV(_price, index, Rbop));
            // The upper band mirrors the lower band about zero. The oscillator that follows scales
            // the price's distance from the mean of the ten lines by the same price range: price
            // 105, mean 103 and range 10 give 100 * 2 / 10 = 20.
            RbUpperBand[index] = -RbLowerBand[index];
            // The sum of all ten averages is divided by the ten lines summed, so the subtracted
            // term is their mean whatever Rbop is.
            RboSc[index]= 100*MathUtility.Div(_price[index] - MathUtility.Div(rlist.Select(x => x).Sum(),rlist.Count), All.HHV(_price, index, Rbop) - All.LLV(_price, index, Rbop));
        }
    }
}
