/*
 * Names the kinds of chart layers, with one member per family of drawn objects, such as drawing
 * tools, trading marks, indicators and their labels.
 */
using System;

namespace SolnoTix.Charts.Enums
{
    /// <summary>
    /// The members carry implicit sequential values from 0, so Comments is 0 and KnockoutLevel is
    /// 33. Inserting a member mid-list changes the value of every later one.
    /// </summary>
    [Serializable]
    public enum ChartLayerType
    {
        Comments,
        Symbols,
        HorizontalLines,
        VerticalLines,
        Positions,
        PendingOrders,
        Triangles,
        Parallelograms,
        Ellipses,
        TrendLines,
        TrendLinesByAngle,
        RegressionLine,
        GannLines,
        GannFans,
        GannGrids,
        FibonacciRetracements,
        FibonacciExpansions,
        FibonacciTimeExtensions,
        FibonacciChannels,
        FibonacciFans,
        FibonacciArcs,
        StandardDeviationChannels,
        StandardErrorChannels,
        RaffRegressionChannels,
        Indicators,
        EquidistantChannels,
        AndrewsPitchforks,
        PriceAlerts,
        IndicatorOrders,
        TradingSystems,
        FreeHands,
        IndicatorsLabels,
        TradingSystemsLabels,
        KnockoutLevel,
    }
}
