/*
 * Kinds of context menu the chart can show, mostly one per chart object type, plus Default and a
 * few others such as YRuler. The members take implicit integer values in declaration order
 * starting at zero, so inserting a member in the middle shifts the values of every later member.
 */
namespace SolnoTix.Charts.ContextMenus
{
    public enum ContextMenuType
    {
        Default,
        Symbol,
        HorizontalLine ,
        VerticalLine,
        FreeHand,
        Triangle ,
        Parallelogram,
        Ellipse,
        Order,
        AttachedOrder,
        TrendLine,
        Position,
        TrendLineByAngle,
        RegressionLine,
        GannLine,
        GannFan,
        GannGrid,
        FibonacciRetracement,
        FibonacciExpansion,
        FibonacciTimeExtension,
        FibonacciChannel,
        FibonacciFan,
        FibonacciArc,
        StandardDeviationChannel,
        StandardErrorChannel,
        RaffRegressionChannel,
        EquidistantChannel,
        AndrewsPitchfork,
        IndicatorObject,
        Comment,
        PriceAlert,
        IndicatorOrder,
        TradingSystem,
        YRuler,
        AmalgamatePosition
    }
}
