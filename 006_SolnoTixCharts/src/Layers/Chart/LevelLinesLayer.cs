using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.ChartObjects.Visitors;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers.Chart.ObjectDrawers;

namespace SolnoTix.Charts.Layers.Chart
{
    /// <summary>
    /// A layer for drawing level lines
    /// </summary>
    public class LevelLinesLayer : ChartObjectVisitorBase, ILayer
    {
        /// <summary>
        /// Holds the GDI service
        /// </summary>
        private readonly IGdiService _gdiService;

        /// <summary>
        /// Hold the frame holder
        /// </summary>
        private readonly IFrameHolder _frameHolder;

        /// <summary>
        /// Holds the x-axis transformation service
        /// </summary>
        private readonly IXTransformationService _xTransformationService;

        /// <summary>
        /// Holds the chart size service.
        /// </summary>
        private readonly ISizeService _sizeService;

        /// <summary>
        /// Holds the layer visibility service
        /// </summary>
        private readonly ILayerVisibilityService _layerVisibilityService;

        /// <summary>
        /// Holds the object service
        /// </summary>
        private readonly IChartObjectService _objectService;

        /// <summary>
        /// Holds the y-transformation service
        /// </summary>
        private readonly IYTransformationService _yTransformationService;

        /// <summary>
        /// Holds the graphics context
        /// </summary>
        private IDrawingContext _graphics;

        /// <summary>
        /// Gets the trader lines drawer
        /// </summary>
        private TriggerPriceLineDrawer TraderLinesDrawer
        {
            get
            {
                // A fresh drawer is created per access so it uses the drawing context stored by
                // the latest Draw call.
                return new TriggerPriceLineDrawer(_graphics, _gdiService, _sizeService, _xTransformationService, _yTransformationService);
            }
        }

        /// <summary>
        /// Default ctor
        /// </summary>
        /// <param name="gdiService">The GDI service</param>
        /// <param name="frameHolder">The frame holder</param>
        /// <param name="xTransformationService">The x-axis transformation service</param>
        /// <param name="sizeService">The size service</param>
        /// <param name="layerVisibilityService">The layer visibility service</param>
        /// <param name="objectService">The chart object service</param>
        /// <param name="yTransformationService">The y-axis transformation service</param>
        public LevelLinesLayer(IGdiService gdiService, IFrameHolder frameHolder, IXTransformationService xTransformationService, ISizeService sizeService, ILayerVisibilityService layerVisibilityService, IChartObjectService objectService, IYTransformationService yTransformationService)
        {
            _gdiService = gdiService;
            _frameHolder = frameHolder;
            _xTransformationService = xTransformationService;
            _sizeService = sizeService;
            _layerVisibilityService = layerVisibilityService;
            _objectService = objectService;
            _yTransformationService = yTransformationService;
        }

        /// <summary>
        /// Draws the layer.
        /// </summary>
        /// <param name="graphics">The drawing context</param>
        public void Draw(IDrawingContext graphics)
        {
            // Stored before traversal, as each visit draws through a drawer built from this field.
            _graphics = graphics;
            // Visits only the objects belonging to the current frame.
            _objectService.ForEach(_frameHolder.Frame.Id, this);
        }

        /// <summary>
        /// Visits the position balloon
        /// </summary>
        /// <param name="balloon">The position balloon</param>
        public override void VisitPositionBalloon(PositionBalloon balloon)
        {
            // Position lines share the Positions switch with position balloons, so line and label
            // are hidden together.
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.Positions))
            {
                TraderLinesDrawer.Draw(balloon);
            }
        }

        /// <summary>
        /// Visits the amalgamate position balloon
        /// </summary>
        /// <param name="balloon">The balloon</param>
        public override void VisitAmalgamatePositionBalloon(AmalgamatePositionBalloon balloon)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.Positions))
            {
                TraderLinesDrawer.Draw(balloon);
            }
        }

        /// <summary>
        /// Visits the attached order balloon.
        /// </summary>
        /// <param name="balloon">The balloon</param>
        public override void VisitAttachedOrderBalloon(AttachedOrderBalloon balloon)
        {
            // Attached orders and conditional orders are both governed by the PendingOrders
            // switch.
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.PendingOrders))
            {
                TraderLinesDrawer.Draw(balloon);
            }
        }

        /// <summary>
        /// Visits the stop limit order balloon
        /// </summary>
        /// <param name="balloon">The balloon</param>
        public override void VisitStopLimitOrderBalloon(ConditionalOrderBalloon balloon)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.PendingOrders))
            {
                TraderLinesDrawer.Draw(balloon);
            }
        }

        /// <summary>
        /// Visits the price alert
        /// </summary>
        /// <param name="priceAlert">The alert price</param>
        public override void VisitPriceAlert(PriceAlertObject priceAlert)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.PriceAlerts))
            {
                TraderLinesDrawer.Draw(priceAlert);
            }
        }

        /// <summary>
        /// Visits the indicator order balloon
        /// </summary>
        /// <param name="order">The order balloon</param>
        public override void VisitIndicatorOrderBalloon(IndicatorOrderBalloon order)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.IndicatorOrders))
            {
                TraderLinesDrawer.Draw(order);
            }
        }

        /// <summary>
        /// Visits the knockout level balloon
        /// </summary>
        /// <param name="balloon">The knockout level balloon</param>
        public override void VisitKnockoutLevelBalloon(KnockoutLevelBalloon balloon)
        {
            // Knockout levels get only a line here; this layer has its own switch for them.
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.KnockoutLevel))
            {
                TraderLinesDrawer.Draw(balloon);
            }
        }
    }
}
