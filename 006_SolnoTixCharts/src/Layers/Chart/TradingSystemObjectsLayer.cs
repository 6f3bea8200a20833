using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Visitors;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers.Chart.ObjectDrawers;

namespace SolnoTix.Charts.Layers.Chart
{
    /// <summary>
    /// Represents a layer for trading system objects. They have two points - start and and (rectangle)
    /// </summary>
    public class TradingSystemObjectsLayer : ChartObjectVisitorBase, ILayer
    {
        /// <summary>
        /// Holds the graphics context
        /// </summary>
        private IDrawingContext _graphics;

        /// <summary>
        /// Holds the size service.
        /// </summary>
        private readonly ISizeService _sizeService;

        /// <summary>
        /// Holds the bar service.
        /// </summary>
        private readonly IBarService _barService;

        /// <summary>
        /// Holds the y-transformation service
        /// </summary>
        private readonly IYTransformationService _yTransformationService;

        /// <summary>
        /// Holds the x-axis transformation service.
        /// </summary>
        private readonly IXTransformationService _xTransformationService;

        /// <summary>
        /// Holds the period service.
        /// </summary>
        private readonly IPeriodService _periodService;

        /// <summary>
        /// Holds the chart type service.
        /// </summary>
        private readonly IChartTypeService _chartTypeService;

        /// <summary>
        /// Holds the layer visibility service.
        /// </summary>
        private readonly ILayerVisibilityService _layerVisibilityService;

        /// <summary>
        /// Holds the model tracker
        /// </summary>
        private readonly IModelTracker _modelTracker;

        /// <summary>
        /// Holds the GDI service
        /// </summary>
        private readonly IGdiService _gdiService;

        /// <summary>
        /// Holds the chart object service
        /// </summary>
        private readonly IChartObjectService _chartObjectService;

        /// <summary>
        /// Gets an algorithm drawer
        /// </summary>
        private AlgorithmDrawer AlgorithmDrawer
        {
            get
            {
                // Built anew on each access so it captures the drawing context set by the latest
                // Draw call.
                return new AlgorithmDrawer(_graphics,
                        _gdiService,
                        _sizeService,
                        _barService,
                        _xTransformationService,
                        _yTransformationService,
                        _chartTypeService,
                        _periodService);
            }
        }

        /// <summary>
        /// Default ctor
        /// </summary>
        public TradingSystemObjectsLayer(IModelTracker modelTracker, 
            IGdiService gdiService,
            IChartObjectService chartObjectService,
            ILayerVisibilityService layerVisibilityService, 
            IYTransformationService yTransformationService,
            IXTransformationService xTransformationService,
            IPeriodService periodService, 
            ISizeService sizeService, 
            IBarService barService, 
            IChartTypeService chartTypeService)
        {
            _modelTracker = modelTracker;
            _gdiService = gdiService;
            _chartObjectService = chartObjectService;
            _layerVisibilityService = layerVisibilityService;
            _yTransformationService = yTransformationService;
            _xTransformationService = xTransformationService;
            _periodService = periodService;
            _sizeService = sizeService;
            _barService = barService;
            _chartTypeService = chartTypeService;
        }

        /// <summary>
        /// Draws the layer
        /// </summary>
        /// <param name="graphics">The drawing context</param>
        public void Draw(IDrawingContext graphics)
        {
            // Set before the visibility check, so the field always refers to the latest context
            // even when nothing is drawn.
            _graphics = graphics;

            // Both the model-wide algorithm switch and the trading systems layer must be on;
            // otherwise no trading system object is visited at all.
            if (_modelTracker.Model.IsAlorithmVisible && _layerVisibilityService.IsLayerVisible(ChartLayerType.TradingSystems))
            {
                // Visits trading system objects of every frame, unlike the balloon and level
                // layers, which filter by the current frame id.
                _chartObjectService.ForEach<TradingSystemObject>(p => p.Accept(this));
            }
        }

        /// <summary>
        /// Visits the TradingSystem object
        /// </summary>
        /// <param name="tradingSystem">The tradingSystem object</param>
        public override void VisitTradingSystem(TradingSystemObject tradingSystem)
        {
            // Only trading system objects reach this method, because the traversal in Draw is
            // limited to that type.
            AlgorithmDrawer.DrawObjects(tradingSystem);
        }
    }
}
