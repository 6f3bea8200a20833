/*
 * Defines a moving-average indicator whose own code only overrides two members of
 * MovingAverageIndicatorBase. The overrides turn Result into a visible output, drawn as a dark red
 * solid line labelled EMA, and set the default of MAType to Exponential. This class declares
 * neither OnInitialize nor OnCalculate, so the values plotted in Result come from the base class.
 */
using IxneDor.Algo;
using SolnoTix.Enums;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
    // In Format, only %Result% and %MAType% match members declared in this class. %PriceType%,
    // %Period%, %VShift% and %HShift% have to resolve to names outside it.
    [Indicator("Moving Average - Exponential (EMA)", "{7EED6C90-893D-4B24-88EF-DF87F1E51206}", Format = "Exponential Moving Average (%PriceType%,%Period%,%MAType%,%VShift%,%HShift%) = %Result%", Description = "\nMoving Average\n\nOverview\n\nA Moving Average is an indicator that calculates the average value of prices (or any specified data series) over a period of predetermined period of time. \n\nAT Pro supports seven popular types of moving averages:  simple, weighted, exponential, sine weighted, triangular, end point, and volume-adjusted. Moving averages can be calculated on any data series including an instrument's open, high, low, close, volume, or even another indicator. \n\nThe only significant difference between the various types of moving averages is the weight assigned to the most recent data. Simple moving averages apply equal weight to the prices. Exponential and weighted averages apply more weight to recent prices. Triangular averages apply more weight to prices in the middle of the time period. \n\nInterpretation\n\nThe most popular method of interpreting a moving average is to compare the relationship between a moving average of the price with the price itself. A buy signal is generated when the price rises above its moving average and a sell signal is generated when the price falls below its moving average. \n\nAlso popular are various types of moving average crossover systems. Such systems often include two or more moving averages crossing above/below each other and perhaps even utilizing other indicators as additional entry and exit confirmation signals. The combinations of conditions for these types of systems are almost limitless! \n\nMoving averages can also be calculated and plotted on indicators. The interpretation of an indicator's moving average is similar to the interpretation of the price’s moving average: when the indicator rises above its moving average, it signifies a continued upward movement by the indicator; when the indicator falls below its moving average, it signifies a continued downward movement by the indicator.\n")]
    public class MovingAverageExponentialIndicator : MovingAverageIndicatorBase 
    {
        // This override keeps a plain auto-property and only attaches the Output attribute, so the
        // values the base class writes into Result are drawn.
        [Output("(EMA)", Color = OutputColor.DarkRed, Thickness = 1, Style = LineStyle.Solid)]
        public override IIndicatorDataSeries Result { get; set; }

        // Exponential is only a default. Because MAType remains a user parameter, another type can
        // be selected, and the plotted line then follows that type rather than the class name.
        [Parameter("MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public override MovingAverageType MAType { get; set; }        
    }
}
