/*
 * Declares the simple moving average indicator as a thin subclass of MovingAverageIndicatorBase.
 * It adds only the registration metadata and the drawing style of the Result output, and leaves
 * the parameters and the calculation to the base class.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using IxneDor.Algo.Interfaces;
// ReSharper disable All

namespace SolnoTix.Algo.Data.Indicators
{
    // The first argument is the display name and the second a fixed GUID string; each of the
    // moving-average indicators here carries a different one. The %...% tokens in Format match
    // property names such as MAType and Result, so renaming a property calls for its token to
    // change as well.
    [Indicator("Moving Average - Simple (SMA)", "{859A114C-A901-4452-9B39-47FF96880BFC}",
        Format = "Simple Moving Average (%PriceType%,%Period%,%MAType%,%VShift%,%HShift%) = %Result%",
        Description = "\nMoving Average\n\nOverview\n\nA Moving Average is an indicator that calculates the average value of prices (or any specified data series) over a period of predetermined period of time. \n\nAT Pro supports seven popular types of moving averages:  simple, weighted, exponential, sine weighted, triangular, end point, and volume-adjusted. Moving averages can be calculated on any data series including an instrument's open, high, low, close, volume, or even another indicator. \n\nThe only significant difference between the various types of moving averages is the weight assigned to the most recent data. Simple moving averages apply equal weight to the prices. Exponential and weighted averages apply more weight to recent prices. Triangular averages apply more weight to prices in the middle of the time period. \n\nInterpretation\n\nThe most popular method of interpreting a moving average is to compare the relationship between a moving average of the price with the price itself. A buy signal is generated when the price rises above its moving average and a sell signal is generated when the price falls below its moving average. \n\nAlso popular are various types of moving average crossover systems. Such systems often include two or more moving averages crossing above/below each other and perhaps even utilizing other indicators as additional entry and exit confirmation signals. The combinations of conditions for these types of systems are almost limitless! \n\nMoving averages can also be calculated and plotted on indicators. The interpretation of an indicator's moving average is similar to the interpretation of the price’s moving average: when the indicator rises above its moving average, it signifies a continued upward movement by the indicator; when the indicator falls below its moving average, it signifies a continued downward movement by the indicator.\n"
    )]

    public class MovingAverageSimpleIndicator : MovingAverageIndicatorBase
    {
        // Result is overridden only to attach this output attribute, a one-pixel solid red line.
        // Unlike its sibling indicators, this class does not override MAType, so the
        // moving-average type and its default come from the base class declaration.
        [Output("(SMA)", 
            Style = LineStyle.Solid, Color = OutputColor.Red,
            Thickness = 1)]
        public override IIndicatorDataSeries Result { get; set; }
    }
}
