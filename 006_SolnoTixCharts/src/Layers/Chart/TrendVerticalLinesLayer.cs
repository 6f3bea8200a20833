using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Visitors;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers.Chart.ObjectDrawers;

namespace SolnoTix.Charts.Layers.Chart
{
    /// <summary>
    /// A layer for drawing the trend vertical lines
    /// </summary>
    public class TrendVerticalLinesLayer : ChartObjectVisitorBase, ILayer
    {
        /// <summary>
        /// Holds the chart object service.
        /// </summary>
        private readonly IChartObjectService _chartObjectService;

        /// <summary>
        /// Holds the layer visibility service
        /// </summary>
        private readonly ILayerVisibilityService _layerVisibilityService;

        /// <summary>
        /// Holds the chart size service
        /// </summary>
        private readonly ISizeService _chartSizeService;

        /// <summary>
        /// Holds the GDI service
        /// </summary>
        private readonly IGdiService _gdiService;

        /// <summary>
        /// Holds the x-axis transformation service
        /// </summary>
        private readonly IXTransformationService _xTransformationService;

        /// <summary>
        /// Holds the graphics context.
        /// </summary>
        private IDrawingContext _graphics;

        /// <summary>
        /// Gets the TradinSystem viewmodels trend drawer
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
        /// <param name="layerVisibilityService">The layer visibility service</param>
        /// <param name="chartSizeService">The chart size service</param>
        public TrendVerticalLinesLayer(IGdiService gdiService,
            IChartObjectService chartObjectService,
            IXTransformationService xTransformationService,
            ILayerVisibilityService layerVisibilityService,
            ISizeService chartSizeService)
        {
            _chartObjectService = chartObjectService;
            _layerVisibilityService = layerVisibilityService;
            _chartSizeService = chartSizeService;
            _gdiService = gdiService;
            _xTransformationService = xTransformationService;
        }

        /// <summary>
        /// Draws the layer
        /// </summary>
        /// <param name="graphics">The drawing context</param>
        public void Draw(IDrawingContext graphics)
        {
            // Shares the trading systems switch with the trend layer, so trends and their vertical
            // markers appear and disappear together.
            if (!_layerVisibilityService.IsLayerVisible(ChartLayerType.TradingSystems))
            {
                return;
            }

            _graphics = graphics;
            // No frame filter is applied here, unlike the trend layer, so markers are visited for
            // trading systems of every frame.
            _chartObjectService.ForEach<TradingSystemObject>(p => p.Accept(this));
        }

        /// <summary>
        /// Visits the TradinSystem object
        /// </summary>
        /// <param name="tradingSystem">The TradingSystem object</param>
        public override void VisitTradingSystem(TradingSystemObject tradingSystem)
        {
            // The size service is passed so the drawer can size the vertical lines from the chart
            // size.
            TrendDrawer.DrawVerticalLines(_graphics, tradingSystem, _chartSizeService);
        }
    }
}
