using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Visitors;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers.Chart.ObjectDrawers;

namespace SolnoTix.Charts.Layers.Chart
{
    /// <summary>
    /// A layer for drawing the trends
    /// </summary>
    public class TrendLayer : ChartObjectVisitorBase, ILayer
    {
        /// <summary>
        /// Holds the chart object service
        /// </summary>
        private readonly IChartObjectService _chartObjectService;

        /// <summary>
        /// Holds the frame holder
        /// </summary>
        private readonly IFrameHolder _frameHolder;

        /// <summary>
        /// Holds the layer visibility service.
        /// </summary>
        private readonly ILayerVisibilityService _layerVisibilityService;

        /// <summary>
        /// Holds the GDI service
        /// </summary>
        private readonly IGdiService _gdiService;

        /// <summary>
        /// Holds the x-axis transformation service.
        /// </summary>
        private readonly IXTransformationService _xTransformationService;

        /// <summary>
        /// Holds the drawing context
        /// </summary>
        private IDrawingContext _graphics;

        /// <summary>
        /// Gets the trend drawer
        /// </summary>
        private TrendDrawer TrendDrawer
        {
            get
            {
                return new TrendDrawer(_gdiService, _xTransformationService);
            }
        }

        /// <summary>
        /// Default ctor
        /// </summary>
        /// <param name="gdiService">The GDI service</param>
        /// <param name="chartObjectService">The chart object service</param>
        /// <param name="xTransformationService">The x-axis transformation service</param>
        /// <param name="frameHolder">The frame holder</param>
        /// <param name="layerVisibilityService">The layer visibility service</param>
        public TrendLayer(IGdiService gdiService,
            IChartObjectService chartObjectService, 
            IXTransformationService xTransformationService, 
            IFrameHolder frameHolder,
            ILayerVisibilityService layerVisibilityService)
        {
            _chartObjectService = chartObjectService;
            _frameHolder = frameHolder;
            _layerVisibilityService = layerVisibilityService;
            _gdiService = gdiService;
            _xTransformationService = xTransformationService;
        }

        /// <summary>
        /// Draws the trends
        /// </summary>
        /// <param name="graphics">The drawing context</param>
        public void Draw(IDrawingContext graphics)
        {
            // Trend lines are governed by the trading systems switch; the algorithm visibility of
            // the model is not checked here.
            if (!_layerVisibilityService.IsLayerVisible(ChartLayerType.TradingSystems))
            {
                return;
            }

            // Set only when the layer is visible, so a hidden layer leaves the previous context in
            // place; visits happen only after this assignment.
            _graphics = graphics;

            var frameId = _frameHolder.Frame.Id;
            // Only trading systems whose trend belongs to this frame are drawn; those without a
            // trend frame id are skipped.
            _chartObjectService.ForEach<TradingSystemObject>(p => p.TrendFrameId.HasValue && p.TrendFrameId.Value == frameId, p => p.Accept(this));
        }

        /// <summary>
        /// Visits the Trading system object
        /// </summary>
        /// <param name="tradingSystem">The TradingSystem</param>
        public override void VisitTradingSystem(TradingSystemObject tradingSystem)
        {
            // The context is passed explicitly because the drawer does not receive it when it is
            // created.
            TrendDrawer.Draw(_graphics, tradingSystem);
        }
    }
}
