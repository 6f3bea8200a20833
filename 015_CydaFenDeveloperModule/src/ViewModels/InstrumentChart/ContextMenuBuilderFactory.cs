/*
 * Picks the context-menu builder for a chart object by mapping its ContextMenuType onto one of
 * four builders injected through the constructor. Create builds nothing itself: it returns a
 * stored instance, so every call for the same group yields the same builder object. Drawing-tool
 * types share one builder, and indicator objects and trading systems each get their own. Anything
 * else falls through to the default builder.
 */
using SolnoTix.Charts.ContextMenus;
using SolnoTix.UI.ViewModels.InstrumentChart.ContextMenu;

namespace CydaFen.DeveloperModule.ViewModels.InstrumentChart
{
    /// <summary>
    /// Factory for select proper context menu builder by context menu type
    /// </summary>
    public class ContextMenuBuilderFactory : IContextMenuBuilderFactory
    {
        /// <summary>
        /// The four builders are kept for the factory's lifetime and shared by all Create calls,
        /// and no per-call state is kept.
        /// </summary>
        private readonly DrawingToolContextMenuBuilder _drawingToolContextMenuBuilder;
        private readonly IndicatorContextMenuBuilder _indicatorContextMenuBuilder;
        private readonly TradingSystemContextMenuBuilder _tradingSystemContextMenuBuilder;
        private readonly DefaultContextMenuBuilderBase _defaultContextMenuBuilderBase;

        /// <summary>
        /// Arguments are stored without checks, so whatever is passed here, null included, is
        /// exactly what Create later returns for that group.
        /// </summary>
        public ContextMenuBuilderFactory(DrawingToolContextMenuBuilder drawingToolContextMenuBuilder, 
            IndicatorContextMenuBuilder indicatorContextMenuBuilder,
            TradingSystemContextMenuBuilder tradingSystemContextMenuBuilder, 
            DefaultContextMenuBuilderBase defaultContextMenuBuilderBase)
        {
            _drawingToolContextMenuBuilder = drawingToolContextMenuBuilder;
            _indicatorContextMenuBuilder = indicatorContextMenuBuilder;
            _tradingSystemContextMenuBuilder = tradingSystemContextMenuBuilder;
            _defaultContextMenuBuilderBase = defaultContextMenuBuilderBase;
        }

        public IContextMenuBuilder Create(ContextMenuType type)
        {
            // Every drawing tool shares the drawing-tool builder, so adding a new drawing-tool type
            // means adding its case to this group.
            switch (type)
            {
                case ContextMenuType.HorizontalLine:
                case ContextMenuType.VerticalLine:
                case ContextMenuType.FreeHand:
                case ContextMenuType.Triangle:
                case ContextMenuType.Parallelogram:
                case ContextMenuType.Ellipse:
                case ContextMenuType.TrendLine:
                case ContextMenuType.TrendLineByAngle:
                case ContextMenuType.RegressionLine:
                case ContextMenuType.GannLine:
                case ContextMenuType.GannFan:
                case ContextMenuType.GannGrid:
                case ContextMenuType.FibonacciRetracement:
                case ContextMenuType.FibonacciExpansion:
                case ContextMenuType.FibonacciTimeExtension:
                case ContextMenuType.FibonacciChannel:
                case ContextMenuType.FibonacciFan:
                case ContextMenuType.FibonacciArc:
                case ContextMenuType.StandardDeviationChannel:
                case ContextMenuType.StandardErrorChannel:
                case ContextMenuType.RaffRegressionChannel:
                case ContextMenuType.EquidistantChannel:
                case ContextMenuType.AndrewsPitchfork:
                case ContextMenuType.Comment:
                    return _drawingToolContextMenuBuilder;
                // Indicator objects and trading systems are the only types outside the drawing
                // tools with a dedicated builder.
                case ContextMenuType.IndicatorObject:
                    return _indicatorContextMenuBuilder;
                case ContextMenuType.TradingSystem:
                    return _tradingSystemContextMenuBuilder;
            }
            // Reached for any type the switch does not list, including enum values with no named
            // member. A ContextMenuType member left out of the switch therefore gets the default
            // menu rather than an error.
            return _defaultContextMenuBuilderBase;
        }
    }
}
