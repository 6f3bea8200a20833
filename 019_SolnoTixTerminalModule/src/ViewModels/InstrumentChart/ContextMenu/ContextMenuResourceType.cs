/*
 * Kinds of chart object a context menu can be built for; the factory builds one menu view model
 * for each value.
 */
namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu
{
    public enum ContextMenuResourceType
    {
        Default,
        DefaultNonBarFrame,
        ConditionalOrder,
        Position,
        AttachedOrder,
        IndicatorOrder,
        Alert,
        TradingSystem,
        Indicator,
        DrawingTool,
        TrendLine,
        YRuler
    }
}
