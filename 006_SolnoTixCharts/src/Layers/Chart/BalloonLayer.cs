using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.ChartObjects.Visitors;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers.Chart.ObjectDrawers;

namespace SolnoTix.Charts.Layers.Chart
{
    /// <summary>
    /// A layer for drawing balloon labels
    /// </summary>
    public class BalloonLayer : ChartObjectVisitorBase, ILayer
    {
        /// <summary>
        /// Holds the drawing context
        /// </summary>
        private IDrawingContext _graphics;

        /// <summary>
        /// Holds the ethe extremas calculator
        /// </summary>
        private readonly IExtremasCalculator _extremasCalculator;

        /// <summary>
        /// Holds the model tracker
        /// </summary>
        private readonly IModelTracker _modelTracker;

        /// <summary>
        /// Holds the trade text builder
        /// </summary>
        private readonly ITradeTextBuilder _tradeTextBuilder;

        /// <summary>
        /// Holds the layer visibility service.
        /// </summary>
        private readonly ILayerVisibilityService _layerVisibilityService;

        /// <summary>
        /// Holds the GDI service
        /// </summary>
        private readonly IGdiService _gdiService;

        /// <summary>
        /// Holds the Y-axis transformation service
        /// </summary>
        private readonly IYTransformationService _yTransformationService;

        /// <summary>
        /// Holds the X-axis transformation service
        /// </summary>
        private readonly IXTransformationService _xTransformationService;

        /// <summary>
        /// Holds the template service
        /// </summary>
        private readonly ITemplateService _templateService;

        /// <summary>
        /// Holds the frame holder
        /// </summary>
        private readonly IFrameHolder _frameHolder;

        /// <summary>
        /// Holds the chart object service
        /// </summary>
        private readonly IChartObjectService _chartObjectService;

        /// <summary>
        /// Gets a new balloon drawer
        /// </summary>
        private BalloonDrawer BalloonDrawer
        {
            get
            {
                // A new drawer is built on every access so it always captures the drawing context
                // set by the latest Draw call; a drawer cached before Draw would hold a null or
                // stale context.
                return new BalloonDrawer(_graphics, 
                    _gdiService,
                    _xTransformationService,
                    _yTransformationService,
                    _templateService,
                    _tradeTextBuilder,
                    _extremasCalculator);
            }
        }

        /// <summary>
        /// Default nctor
        /// </summary>
        /// <param name="tradeTextBuilder">The text builder</param>
        /// <param name="layerVisibilityService">The layer visibility service</param>
        /// <param name="gdiService">The GDI service</param>
        /// <param name="yTransformationService">The Y-axis transformation service</param>
        /// <param name="xTransformationService">The X-axis transformation service</param>
        /// <param name="templateService">The template service</param>
        /// <param name="frameHolder">The frame holder</param>
        /// <param name="chartObjectService">The chart object service</param>
        /// <param name="modelTracker">The model tracker</param>
        /// <param name="extremasCalculator">The extermas calculator</param>
        public BalloonLayer(ITradeTextBuilder tradeTextBuilder,
            ILayerVisibilityService layerVisibilityService,
            IGdiService gdiService,
            IYTransformationService yTransformationService,
            IXTransformationService xTransformationService,
            ITemplateService templateService,
            IFrameHolder frameHolder,
            IChartObjectService chartObjectService,
            IModelTracker modelTracker,
            IExtremasCalculator extremasCalculator)
        {
            _tradeTextBuilder = tradeTextBuilder;
            _layerVisibilityService = layerVisibilityService;
            _gdiService = gdiService;
            _yTransformationService = yTransformationService;
            _xTransformationService = xTransformationService;
            _templateService = templateService;
            _frameHolder = frameHolder;
            _chartObjectService = chartObjectService;
            _modelTracker = modelTracker;
            _extremasCalculator = extremasCalculator;
        }

        /// <summary>
        /// Draws the layer
        /// </summary>
        /// <param name="graphics">The drawing context</param>
        public void Draw(IDrawingContext graphics)
        {
            // Must be stored before the traversal, since every visit method draws through the
            // drawer built from this field.
            _graphics = graphics;
            // Only objects of the current frame are visited; objects of other frames are not drawn
            // by this layer.
            _chartObjectService.ForEach(_frameHolder.Frame.Id, this);
        }

        /// <summary>
        /// Visits the trading system balloon
        /// </summary>
        /// <param name="balloon">The balloon</param>
        public override void VisitTradingSystemBalloon(TradingSystemBalloonObject balloon)
        {
            // Algorithm labels need both the model-wide algorithm switch and their own layer
            // switch; turning off either hides them.
            if (_modelTracker.Model.IsAlorithmVisible && _layerVisibilityService.IsLayerVisible(ChartLayerType.TradingSystemsLabels))
            {
                BalloonDrawer.Draw(balloon);
            }
        }

        /// <summary>
        /// Visits the indicator balloon
        /// </summary>
        /// <param name="balloon">The indicator balloon</param>
        public override void VisitIndicatorBalloon(IndicatorBalloonObject balloon)
        {
            // Same double condition as trading system labels, but governed by the indicator labels
            // layer.
            if (_modelTracker.Model.IsAlorithmVisible && _layerVisibilityService.IsLayerVisible(ChartLayerType.IndicatorsLabels))
            {
                BalloonDrawer.Draw(balloon);
            }
        }

        /// <summary>
        /// Visits the position balloon
        /// </summary>
        /// <param name="balloon">The balloon</param>
        public override void VisitPositionBalloon(PositionBalloon balloon)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.Positions))
            {
                BalloonDrawer.Draw(balloon);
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
                BalloonDrawer.Draw(balloon);
            }
        }

        /// <summary>
        /// Visits the attached order balloon
        /// </summary>
        /// <param name="balloon">The balloon</param>
        public override void VisitAttachedOrderBalloon(AttachedOrderBalloon balloon)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.PendingOrders))
            {
                BalloonDrawer.Draw(balloon);
            }
        }

        /// <summary>
        /// Visits the stop limit order balloon
        /// </summary>
        /// <param name="balloon">The balloon</param>
        public override void VisitStopLimitOrderBalloon(ConditionalOrderBalloon balloon)
        {
            if (!_layerVisibilityService.IsLayerVisible(ChartLayerType.PendingOrders))
            {
                return;
            }

            // Positioning must happen before drawing, otherwise the balloon is drawn at its
            // previous place and only corrected on the next pass.
            AdjustBalloonPosition(balloon);
            BalloonDrawer.Draw(balloon);
        }

        /// <summary>
        /// Adjusts the balloon position
        /// </summary>
        /// <param name="balloon">The balloon</param>
        private void AdjustBalloonPosition(ConditionalOrderBalloon balloon)
        {
            // Only OCO orders are stacked; any other conditional order keeps its own position.
            if (!balloon.Order.IsOcoOrder)
            {
                return;
            }

            // An OCO order whose partner balloon is missing cannot be stacked, so it is drawn
            // where it already is.
            if (balloon.OcoOrderBalloon == null)
            {
                return;
            }

            // Whichever balloon of the pair is visited, the same one ends up on top, so the result
            // does not depend on visiting order.
            var top = balloon.IsBottomOcoOrder ? balloon.OcoOrderBalloon : balloon;
            var bottom = balloon.IsBottomOcoOrder ? balloon : balloon.OcoOrderBalloon;

            // The bottom balloon is placed right below the top one and shares its X. For example,
            // a top balloon at Y 100 with a height of 18 puts the bottom one at Y 118.
            bottom.Y = top.Y + top.GetBoundingRect(_gdiService, _tradeTextBuilder).Height;
            bottom.X = top.X;
        }

        /// <summary>
        /// Visits the rate balloon
        /// </summary>
        /// <param name="balloon">The balloon</param>
        public override void VisitRateBalloon(RateBalloon balloon)
        {
            // Current rate balloons are drawn regardless of the high/low zone; High and Low
            // balloons only while that zone is visible.
            if (balloon.RateType != RateType.Current && !_layerVisibilityService.IsHighLowZoneVisible())
            {
                return;
            }

            var minMax = _extremasCalculator.GetMinMax();
            // With no extremas the balloon keeps its last rate instead of being set from an empty
            // range.
            if (minMax != MinMax.Empty)
            {
                if (balloon.RateType == RateType.Low)
                {
                    // The rate is overwritten on every draw, so it follows the current minimum or
                    // maximum; values set elsewhere do not survive a redraw.
                    balloon.Rate = minMax.Min;
                }
                else if (balloon.RateType == RateType.High)
                {
                    balloon.Rate = minMax.Max;
                }
            }

            BalloonDrawer.Draw(balloon);
        }

        /// <summary>
        /// Visits the price alert
        /// </summary>
        /// <param name="priceAlert">The alert price</param>
        public override void VisitPriceAlert(PriceAlertObject priceAlert)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.PriceAlerts))
            {
                BalloonDrawer.Draw(priceAlert);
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
                BalloonDrawer.Draw(order);
            }
        }
    }
}
