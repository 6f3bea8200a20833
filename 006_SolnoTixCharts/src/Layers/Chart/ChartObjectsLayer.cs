/*
 * Renders the chart objects of the current frame: lines, Gann and Fibonacci figures, channels,
 * shapes, symbols, comments, indicators and trading systems. Draw stores the drawing context and
 * passes the layer itself, as a visitor, to the chart object service together with the current
 * frame id. Each Visit override then checks whether the layer type for that kind of object is
 * visible and, if it is, hands the object to the matching drawer. Drawers are built from the
 * injected services and the stored context, so the context has to be stored before any Visit
 * method runs.
 */
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Visitors;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers.Chart.ObjectDrawers;
using SolnoTix.Charts.Templates.Interfaces;
using Ellipse = SolnoTix.Charts.ChartObjects.Implementations.Ellipse;

namespace SolnoTix.Charts.Layers.Chart
{
    /// <summary>
    /// Serves both as a chart layer and as a chart object visitor, so the instance being drawn is
    /// also the one that walks the objects.
    /// </summary>
    public class ChartObjectsLayer : ChartObjectVisitorBase, ILayer
    {
        /// <summary>
        /// Each drawer property is expression-bodied, so every read builds a new drawer that
        /// captures the current _graphics. No drawer instance or drawer state survives between
        /// objects or between Draw calls. LineDrawer handles horizontal, vertical, trend, angle and
        /// equidistant channel objects.
        /// </summary>
        private LineDrawer LineDrawer =>
            new LineDrawer(_gdiService, _modelTracker, _xTransformationService, _yTransformationService, _sizeService, _graphics, _templateService);

        /// <summary>
        /// GannDrawer also takes the period service and handles Gann lines, fans and grids through
        /// separate methods.
        /// </summary>
        private GannDrawer GannDrawer =>
            new GannDrawer(_gdiService, _modelTracker, _xTransformationService, _yTransformationService, _sizeService, _graphics, _templateService, _periodService);

        private FibonacciDrawer FibonacciDrawer =>
            new FibonacciDrawer(_gdiService, _modelTracker, _xTransformationService, _yTransformationService, _sizeService, _graphics, _templateService);

        /// <summary>
        /// ChannelDrawer also takes the bar service. Regression lines go through its Draw, while
        /// standard deviation, standard error and Raff channels and Andrews pitchforks go through
        /// DrawChannel.
        /// </summary>
        private ChannelDrawer ChannelDrawer =>
            new ChannelDrawer(_gdiService, _modelTracker, _xTransformationService, _yTransformationService, _sizeService, _graphics, _templateService, _barService);

        private TriangleDrawer TriangleDrawer =>
            new TriangleDrawer(_gdiService, _modelTracker, _templateService, _graphics, _xTransformationService, _yTransformationService);

        private ParallelogramDrawer ParallelogramDrawer =>
            new ParallelogramDrawer(_gdiService, _modelTracker, _templateService, _graphics, _xTransformationService, _yTransformationService);

        private EllipseDrawer EllipseDrawer =>
            new EllipseDrawer(_gdiService, _modelTracker, _templateService, _graphics, _xTransformationService, _yTransformationService);

        private SymbolDrawer SymbolDrawer =>
            new SymbolDrawer(_graphics, _gdiService, _xTransformationService, _yTransformationService, _templateService);

        /// <summary>
        /// AlgorithmDrawer is the only drawer given the chart type service, and it draws both
        /// indicator objects and trading systems.
        /// </summary>
        private AlgorithmDrawer AlgorithmDrawer =>
            new AlgorithmDrawer(_graphics, _gdiService, _sizeService, _barService, _xTransformationService, _yTransformationService, _chartTypeService, _periodService);

        private FreeeHandDrawer FreeHandDrawer =>
            new FreeeHandDrawer(_graphics, _gdiService, _modelTracker, _templateService, _xTransformationService, _yTransformationService);

        private CommentDrawer CommentDrawer =>
            new CommentDrawer(_gdiService, _modelTracker, _barService, _periodService, _templateService, _graphics, _xTransformationService, _yTransformationService, _sizeService);

        private readonly IGdiService _gdiService;
        private readonly IModelTracker _modelTracker;
        /// <summary>
        /// Supplies the id of the frame whose objects are enumerated on each Draw.
        /// </summary>
        private readonly IFrameHolder _frameHolder;
        /// <summary>
        /// Consulted once per visited object, so a change to a layer type's visibility takes effect
        /// on the next Draw without rebuilding anything.
        /// </summary>
        private readonly ILayerVisibilityService _layerVisibilityService;
        private readonly IChartObjectService _chartObjectService;
        private readonly IYTransformationService _yTransformationService;
        private readonly IXTransformationService _xTransformationService;
        private readonly ITemplateService _templateService;
        private readonly IPeriodService _periodService;
        private readonly ISizeService _sizeService;
        private readonly IBarService _barService;
        private readonly IChartTypeService _chartTypeService;
        /// <summary>
        /// The only mutable field: Draw overwrites it on every call, and the drawer properties read
        /// it when they build a drawer.
        /// </summary>
        private IDrawingContext _graphics;

        public ChartObjectsLayer(
            IGdiService gdiService, IModelTracker modelTracker, IFrameHolder frameHolder,
            ILayerVisibilityService layerVisibilityService, IChartObjectService chartObjectService, IYTransformationService yTransformationService,
            IXTransformationService xTransformationService, ITemplateService templateService, IPeriodService periodService, ISizeService sizeService,
            IBarService barService, IChartTypeService chartTypeService)
        {
            // The constructor only stores services; nothing is queried or drawn until Draw.
            _gdiService = gdiService;
            _modelTracker = modelTracker;
            _frameHolder = frameHolder;
            _layerVisibilityService = layerVisibilityService;
            _chartObjectService = chartObjectService;
            _yTransformationService = yTransformationService;
            _xTransformationService = xTransformationService;
            _templateService = templateService;
            _periodService = periodService;
            _sizeService = sizeService;
            _barService = barService;
            _chartTypeService = chartTypeService;
        }

        public void Draw(IDrawingContext graphics)
        {
            _graphics = graphics;
            // The layer passes itself, so the service can reach the Visit overrides below, and
            // objects are selected by the id of the frame currently held.
            _chartObjectService.ForEach(_frameHolder.Frame.Id, this);
        }

        /// <summary>
        /// Every Visit override has the same shape: one ChartLayerType flag gates one drawer call,
        /// and an object whose type is hidden is skipped without any output.
        /// </summary>
        public override void VisitSymbol(Symbol symbol)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.Symbols))
                SymbolDrawer.Draw(symbol);
        }

        public override void VisitHorizontalLine(HorizontalLine line)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.HorizontalLines))
                LineDrawer.Draw(line);
        }

        public override void VisitVerticalLine(VerticalLine line)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.VerticalLines))
                LineDrawer.Draw(line);
        }

        public override void VisitTrendLine(TrendLine trenLine)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.TrendLines))
                LineDrawer.Draw(trenLine);
        }

        public override void VisitTrendLineByAngle(TrendLineByAngle line)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.TrendLinesByAngle))
                LineDrawer.Draw(line);
        }

        /// <summary>
        /// Regression lines use ChannelDrawer.Draw rather than DrawChannel.
        /// </summary>
        public override void VisitRegressionLine(RegressionLine line)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.RegressionLine))
                ChannelDrawer.Draw(line);
        }

        public override void VisitTriangle(Triangle triangle)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.Triangles))
                TriangleDrawer.Draw(triangle);
        }

        public override void VisitParallelogram(Parallelogram parallelogram)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.Parallelograms))
                ParallelogramDrawer.Draw(parallelogram);
        }

        public override void VisitEllipse(Ellipse ellipse)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.Ellipses))
                EllipseDrawer.Draw(ellipse);
        }

        public override void VisitFreeHand(FreeHand curve)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.FreeHands))
                FreeHandDrawer.Draw(curve);
        }

        public override void VisitGannLine(GannLine line)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.GannLines))
                GannDrawer.Draw(line);
        }

        /// <summary>
        /// Fans and grids use their own GannDrawer methods instead of Draw.
        /// </summary>
        public override void VisitGannFan(GannFan fan)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.GannFans))
                GannDrawer.DrawFan(fan);
        }

        public override void VisitGannGrid(GannGrid grid)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.GannGrids))
                GannDrawer.DrawGrid(grid);
        }

        /// <summary>
        /// The Fibonacci visits use an early return instead of an if-body, which has the same
        /// effect; each kind calls its own FibonacciDrawer method.
        /// </summary>
        public override void VisitFibonacciRetracement(FibonacciRetracement retracement)
        {
            if (!_layerVisibilityService.IsLayerVisible(ChartLayerType.FibonacciRetracements))
                return;
            FibonacciDrawer.DrawFibonacciRetracement(retracement);
        }

        public override void VisitFibonacciFan(FibonacciFan fan)
        {
            if (!_layerVisibilityService.IsLayerVisible(ChartLayerType.FibonacciFans))
                return;
            FibonacciDrawer.DrawFibonacciFan(fan);
        }

        public override void VisitFibonacciTimeExtension(FibonacciTimeExtension extension)
        {
            if (!_layerVisibilityService.IsLayerVisible(ChartLayerType.FibonacciTimeExtensions))
                return;
            FibonacciDrawer.DrawFibonacciTimeExtension(extension);
        }

        public override void VisitFibonacciArc(FibonacciArc arc)
        {
            if (!_layerVisibilityService.IsLayerVisible(ChartLayerType.FibonacciArcs))
                return;
            FibonacciDrawer.DrawFibonacciArc(arc);
        }

        public override void VisitFibonacciChannel(FibonacciChannel channel)
        {
            if (!_layerVisibilityService.IsLayerVisible(ChartLayerType.FibonacciChannels))
                return;
            FibonacciDrawer.DrawFibonacciChannel(channel);
        }

        public override void VisitFibonacciExpansion(FibonacciExpansion expansion)
        {
            if (!_layerVisibilityService.IsLayerVisible(ChartLayerType.FibonacciExpansions))
                return;
            FibonacciDrawer.DrawFibonacciExpansion(expansion);
        }

        /// <summary>
        /// Standard deviation and standard error channels share DrawChannel and differ only in
        /// their visibility flag.
        /// </summary>
        public override void VisitStandardDeviationChannel(StandardDeviationChannel channel)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.StandardDeviationChannels))
                ChannelDrawer.DrawChannel(channel);
        }

        public override void VisitStandardErrorChannel(StandardErrorChannel channel)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.StandardErrorChannels))
                ChannelDrawer.DrawChannel(channel);
        }

        public override void VisitRaffRegressionChannel(RaffRegressionChannel channel)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.RaffRegressionChannels))
                ChannelDrawer.DrawChannel(channel);
        }

        /// <summary>
        /// Unlike the other channel kinds here, equidistant channels are drawn by LineDrawer.
        /// </summary>
        public override void VisitEquidistantChannel(EquidistantChannel channel)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.EquidistantChannels))
                LineDrawer.Draw(channel);
        }

        public override void VisitAndrewsPitchfork(AndrewsPitchfork pitchfork)
        {
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.AndrewsPitchforks))
                ChannelDrawer.DrawChannel(pitchfork);
        }

        public override void VisitIndicatorObject(IndicatorObject indicatorObject)
        {
            // Indicators need two conditions: the model's IsAlorithmVisible flag and the
            // Indicators layer type. The second argument is always true here.
            if (_modelTracker.Model.IsAlorithmVisible && _layerVisibilityService.IsLayerVisible(ChartLayerType.Indicators))
                AlgorithmDrawer.Draw(indicatorObject, true);
        }

        public override void VisitTradingSystem(TradingSystemObject tradingSystem)
        {
            // Trading systems pass true as the second argument only when OutputGroup is null or
            // empty; an OutputGroup of "A", for example, gives false.
            if (_modelTracker.Model.IsAlorithmVisible && _layerVisibilityService.IsLayerVisible(ChartLayerType.TradingSystems))
                AlgorithmDrawer.Draw(tradingSystem, string.IsNullOrEmpty(tradingSystem.OutputGroup));
        }

        public override void VisitComment(Comment comment)
        {
            // Comments use CommentDrawer, which receives the widest set of services, including the
            // bar, period and size services.
            if (_layerVisibilityService.IsLayerVisible(ChartLayerType.Comments))
                CommentDrawer.Draw(comment);
        }
    }
}
