/*
 * Builds a momentum histogram from one price series. The short-period average minus the
 * long-period average gives an oscillator, and the histogram is that oscillator minus a
 * SignalPeriod average of itself. All the averages share one MAType. The oscillator is kept in its
 * own series because the signal average has to run over its past values.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Dash)]
    [Indicator("McClellan Histogram", "{F655CD46-710D-4DCF-A3FC-C20E04BB62DA}", Description =
@"
McClellan Histogram

Overview

The McClellan Histogram is a visual representation of the McClellan Oscillator and its signal line. This difference is plotted as a histogram, making zero-line crossovers and divergences more easily identifiable.

Interpretation

The McClellan Histogram is momentum indicator. As such, it can be traded in much the same way as the MACD indicator. There are two basic techniques for using the McClellan Histogram to generate trading signals.

Histogram / Zero-Level Crossover: When the histogram crosses above zero a buy signal is given. Alternatively, when the histogram crosses below zero a sell signal is given.

Divergence: Looking for divergences between the McClellan Histogram and price can prove to be very effective in identifying potential reversal and/or trend continuation points in price movement. 

There are several types of divergences: 

Classic Divergence (aka: Regular Divergence)

* Bullish Divergence = Lower lows in price and higher lows in the McClellan Histogram

* Bearish Divergence = Higher highs in price and lower highs in the McClellan Histogram

Hidden Divergence (aka: Reverse, Continuation, Trend Divergence)

* Bullish Divergence = Lower lows in McClellan Histogram and higher lows in price

* Bearish Divergence = Higher highs in McClellan Histogram and lower highs in price

Implementation

The price, periods for each of the moving averages (including the Signal line), and MA type inputs have been parameterized to allow the user full customization of the McClellan Histogram.
", Format = "McClellan Histogram (%PriceType%,%ShortPeriod%,%LongPeriod%,%SignalPeriod%,%MAType%) = %McClHist%", IsOverlay = false)]
    public class McClellanHistogramIndicator : Indicator
    {
        // Price series chosen by PriceType, created once in OnInitialize and read by both the
        // short and the long average.
        private IDataSeries _price;
        [Parameter("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("Short MA Periods", ParameterType.Integer, DefaultValue = 19, MinValue = 1)]
        public int ShortPeriod { get; set; }
        [Parameter("Long MA Periods", ParameterType.Integer, DefaultValue = 39, MinValue = 1)]
        public int LongPeriod { get; set; }
        [Parameter("Signal MA Periods", ParameterType.Integer, DefaultValue = 9, MinValue = 1)]
        public int SignalPeriod { get; set; }

        [Parameter("MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType MAType { get; set; }

        [Output("(Histogram)", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Histogram)]
        public IIndicatorDataSeries McClHist { get; set; }
        // Intermediate oscillator series. Unlike McClHist it has no Output attribute, and it
        // exists so the signal average can read its history.
        public IIndicatorDataSeries McClOsc { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            // Worked example: a short average of 105 and a long average of 100 give an oscillator
            // of 5. The value turns positive whenever the short-period average runs above the
            // long-period one.
            McClOsc[index] = All.Mov(index, _price, ShortPeriod, MAType) - All.Mov(index, _price, LongPeriod, MAType);
            // McClOsc[index] must be written before this line so the signal average can read the
            // current oscillator value. Continuing the example, a signal of 3 gives a histogram
            // bar of 2, and zero crossings line up with the dashed level at 0.
            McClHist[index] = McClOsc[index] - All.Mov(index, McClOsc, SignalPeriod, MAType);
        }
    }
}
