/*
 * Names the mouse interaction modes of a chart: the plain default, crosshair tracking, one drawing
 * mode per drawing tool, range selection, zoom and the Y ruler.
 */
using System;

namespace SolnoTix.Charts.Enums
{
    [Serializable]
    public enum EventHandlerType
    {
        /// <summary>
        /// Default is 0 and the members count up from there, ending with YRulerDrawing at 29.
        /// Drawing members match ChartLayerType members by name only, not by value:
        /// TrendLineDrawing is 6, while ChartLayerType.TrendLines is 9.
        /// </summary>
        Default,
        Crosshair,
        SymbolDrawing,
        HorizontalLineDrawing,
        VerticalLineDrawing,
        FreeHandDrawing,
        TrendLineDrawing,
        TriangleDrawing,
        ParallelogramDrawing,
        EllipseDrawing,
        TrendLineByAngleDrawing,
        RegressionLineDrawing,
        GannLineDrawing,
        GannFanDrawing,
        GannGridDrawing,
        FibonacciRetracementDrawing,
        FibonacciExpansionDrawing,
        FibonacciTimeExtensionDrawing,
        FibonacciChannelDrawing,
        FibonacciFanDrawing,
        FibonacciArcDrawing,
        StandardDeviationChannelDrawing,
        StandardErrorChannelDrawing,
        RaffRegressionChannelDrawing,
        EquidistantChannelDrawing,
        AndrewsPitchforkDrawing,
        CommentDrawing,
        SelectionRange,
        ZoomDrawing,
        YRulerDrawing
    }
}
