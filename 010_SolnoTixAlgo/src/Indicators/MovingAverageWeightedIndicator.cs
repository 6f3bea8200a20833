/*
 * Registers a weighted moving-average indicator by subclassing MovingAverageIndicatorBase, with no
 * calculation of its own. It re-declares two inherited members only to attach host metadata.
 * Result gets the plotted line's label and style. MAType gets a Weighted default, so a newly added
 * instance starts with that average type. Result is not written anywhere in this class.
 */
namespace SolnoTix.Algo.Indicators
{
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Interfaces;

    // The display name and GUID-formatted string differ in each moving-average subclass here. Of
    // the Format placeholders PriceType, Period, MAType, VShift and HShift, this class re-declares
    // only MAType.
    [Indicator("Moving Average - Weighted (WMA)",
        "{6C9561EB-6C8E-428B-81B3-1D9CF873434C}",
        Format = "Weighted Moving Average (%PriceType%,%Period%,%MAType%,%VShift%,%HShift%) = %Result%",
        Description = "\r\nMoving Average\r\n\r\nOverview\r\n\r\nA Moving Average is an indicator that calculates the average value of prices (or any specified data series) over a period of predetermined period of time. \r\n\r\nAT Pro supports seven popular types of moving averages:  simple, weighted, exponential, sine weighted, triangular, end point, and volume-adjusted. Moving averages can be calculated on any data series including an instrument's open, high, low, close, volume, or even another indicator. \r\n\r\nThe only significant difference between the various types of moving averages is the weight assigned to the most recent data. Simple moving averages apply equal weight to the prices. Exponential and weighted averages apply more weight to recent prices. Triangular averages apply more weight to prices in the middle of the time period. \r\n\r\nInterpretation\r\n\r\nThe most popular method of interpreting a moving average is to compare the relationship between a moving average of the price with the price itself. A buy signal is generated when the price rises above its moving average and a sell signal is generated when the price falls below its moving average. \r\n\r\nAlso popular are various types of moving average crossover systems. Such systems often include two or more moving averages crossing above/below each other and perhaps even utilizing other indicators as additional entry and exit confirmation signals. The combinations of conditions for these types of systems are almost limitless! \r\n\r\nMoving averages can also be calculated and plotted on indicators. The interpretation of an indicator's moving average is similar to the interpretation of the price’s moving average: when the indicator rises above its moving average, it signifies a continued upward movement by the indicator; when the indicator falls below its moving average, it signifies a continued downward movement by the indicator.\r\n")]
    public class MovingAverageWeightedIndicator : MovingAverageIndicatorBase
    {
        // The override changes only the attribute: label (WMA), solid, thickness 1, blue. The
        // getter and setter stay plain auto-properties.
        [Output("(WMA)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public override IIndicatorDataSeries Result { get; set; }

        // Only the default differs. A user can still pick any MovingAverageType, so this class
        // does not force a weighted average onto the output.
        [Parameter("MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Weighted)]
        public override MovingAverageType MAType { get; set; }
    }
}
