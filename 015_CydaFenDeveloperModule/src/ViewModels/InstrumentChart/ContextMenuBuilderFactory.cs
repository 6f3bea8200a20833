using SolnoTix.Charts.ContextMenus;
using SolnoTix.UI.ViewModels.InstrumentChart.ContextMenu;

namespace CydaFen.DeveloperModule.ViewModels.InstrumentChart
{
    /// <summary>
    /// Factory for select proper context menu builder by context menu type
    /// </summary>
    public class ContextMenuBuilderFactory : IContextMenuBuilderFactory
    {
        private readonly DrawingToolContextMenuBuilder _drawingToolContextMenuBuilder;
        private readonly IndicatorContextMenuBuilder _indicatorContextMenuBuilder;
        private readonly TradingSystemContextMenuBuilder _tradingSystemContextMenuBuilder;
        private readonly DefaultContextMenuBuilderBase _defaultContextMenuBuilderBase;

        /// <summary>
        /// All four builders are injected once and held for the factory's lifetime.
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

        /// <summary>
        /// The same builder instance is returned on every call for a given group, so builders are
        /// shared between menus rather than created per request.
        /// </summary>
        public IContextMenuBuilder Create(ContextMenuType type)
        {
            // Area regions share the drawing-tool builder with shapes, studies and the chandelier
            // strategy drawing, so adding a new drawing-tool type means adding its case to this
            // group.
            switch (type)
            {
                case ContextMenuType.PriceAreaRegion:
                case ContextMenuType.VolumeAreaRegion:
                case ContextMenuType.MacdAreaRegion:
                case ContextMenuType.RsiAreaRegion:
                case ContextMenuType.StochasticAreaRegion:
                case ContextMenuType.WilliamsPerRAreaRegion:
                case ContextMenuType.CciAreaRegion:
                case ContextMenuType.ShapeDrawingToolCircle:
                case ContextMenuType.ShapeDrawingToolTriangle:
                case ContextMenuType.ShapeDrawingToolRectangle:
                case ContextMenuType.ShapeDrawingToolBalloon:
                case ContextMenuType.ShapeDrawingToolSmiley:
                case ContextMenuType.StudiesDrawingToolTrendLine:
                case ContextMenuType.StudiesDrawingToolRetracement:
                case ContextMenuType.StudiesDrawingToolRay:
                case ContextMenuType.StudiesDrawingToolModifiedGannFan:
                case ContextMenuType.StudiesDrawingToolEquidistantChannel:
                case ContextMenuType.StudiesDrawingToolParallelChannel:
                case ContextMenuType.StudiesDrawingToolRegressionChannel:
                case ContextMenuType.StudiesDrawingToolDisparityIndex:
                case ContextMenuType.StudiesDrawingToolPitchfork:
                case ContextMenuType.StudiesDrawingToolErrorChannel:
                case ContextMenuType.StudiesDrawingToolResistanceSupportLine:
                case ContextMenuType.ChandelierTradingStrategyDrawing:
                    return _drawingToolContextMenuBuilder;
                case ContextMenuType.IndicatorRegion:
                    return _indicatorContextMenuBuilder;
                case ContextMenuType.TradingSystemRegion:
                    return _tradingSystemContextMenuBuilder;
            }
            // Any type not listed, including values added to the enum later, falls through to the
            // default builder, so this never returns null unless that injected builder is null.
            return _defaultContextMenuBuilderBase;
        }
    }
}
