/*
 * Builds the view tree for one chart frame. It creates a LightInject container for the frame and
 * fills it with the services this factory holds, plus layers and handlers chosen by the frame
 * type. From that container it resolves the chart view model, the value ruler and the scroll view,
 * and combines them into a FrameView. Every frame container gets the same service objects,
 * registered as existing instances. The frame-specific pieces are registered with
 * PerContainerLifetime, so each frame gets its own copies. Create depends on CreateFrameContainer
 * running first, because everything the views need is resolved from the container it returns.
 */
#region

using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows;
using IxneDor;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Visitors;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.EventHandlers;
using SolnoTix.Charts.EventHandlers.ChartObjects.ClickDrawing;
using SolnoTix.Charts.EventHandlers.ChartObjects.ResizeDrawing;
using SolnoTix.Charts.EventHandlers.Crosshair;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers;
using SolnoTix.Charts.Layers.Chart;
using SolnoTix.Charts.Layers.Drawing;
using SolnoTix.Charts.Layers.Drawing.Dates;
using SolnoTix.Charts.Layers.Factories;
using SolnoTix.Charts.Layers.ValueRuler;
using SolnoTix.Charts.Views;
using LightInject;
using Prism.Events;
using SolnoTix.Charts.ViewModels;
using SolnoTix.Services.Portfolio;

#endregion

namespace SolnoTix.Charts.Services
{
    /// <summary>
    /// Creates chart frames and owns references to every service that frame containers need. The
    /// coupling warning is suppressed because each service has to pass through here to be
    /// registered in the per-frame containers.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal sealed class FrameViewFactory : IFrameViewFactory, IDisposable
    {
        /// <summary>
        /// These service fields are not readonly because Dispose sets them to null. They are
        /// assigned only in the constructor and read by RegisterCommon, the type-specific
        /// registration methods and Create.
        /// </summary>
        private IBarService _barService;
        private ITemplateService _templateService;
        private IPeriodService _periodService;
        private IDisplaySettingsService _displaySettingsService;
        private IEventAggregator _eventAggregator;
        private IFrameService _frameService;
        private IModelTracker _modelTracker;
        private IMarkCalculator _markCalculator;
        private ITradeTextBuilder _tradeTextBuilder;
        private IDataFormatterService _dataFormatterService;
        private ICrossHairService _crossHairService;
        private ILayerVisibilityService _layerVisibilityService;
        private ITickService _tickService;
        private IChartTypeService _chartTypeService;
        private IChartObjectService _chartObjectService;
        private ISelectionService _selectionService;
        private IExtremasCalculator _extremasCalculator;
        private IEventHandlerService _eventHandlerService;
        private ILocalizationRegistry _localizationRegistry;
        private ILogger _logger;
        private IDrawRequestor _drawRequestor;
        private IDomainPeriodService _domainPeriodService;
        private ICursorService _cursorService;
        private IChartPropertyRegistry _chartPropertyRegistry;
        private IZoomService _zoomService;
        private IPortfolioService _portfolioService;
        private ITradeObjectManipulator _tradeObjectManipulator;

        /// <summary>
        /// Converts a GDI+ Graphics into the drawing context used by ChildChartView and
        /// ValueRulerView. Unlike the service fields it is readonly, and Dispose leaves it in
        /// place.
        /// </summary>
        private readonly Func<Graphics, IDrawingContext> _contextFactory;

        /// <summary>
        /// Stores each dependency as given. No argument is checked for null here, so a null service
        /// is carried into every frame container built afterwards.
        /// </summary>
        public FrameViewFactory(
            ILayerVisibilityService layerVisibilityService,
            ITickService tickService,
            IChartTypeService chartTypeService,
            ISelectionService selectionService,
            IChartObjectService chartObjectService,
            IBarService barService,
            ITemplateService templateService,
            IPeriodService periodService,
            IDisplaySettingsService displaySettingsService,
            IEventAggregator eventAggregator,
            IFrameService frameService,
            IModelTracker modelTracker,
            IMarkCalculator markCalculator,
            ITradeTextBuilder tradeTextBuilder,
            IDataFormatterService dataFormatterService,
            ICrossHairService crossHairService,
            IExtremasCalculator extremasCalculator,
            IEventHandlerService eventHandlerService,
            ILocalizationRegistry localizationRegistry,
            ILogger logger,
            IDrawRequestor drawRequestor,
            IDomainPeriodService domainPeriodService,
            ICursorService cursorService,
            IChartPropertyRegistry chartPropertyRegistry,
            IZoomService zoomService,
            ITradeObjectManipulator tradeObjectManipulator,
            Func<Graphics, IDrawingContext> contextFactory,
            IPortfolioService portfolioService)
        {
            _layerVisibilityService = layerVisibilityService;
            _tickService = tickService;
            _chartTypeService = chartTypeService;
            _selectionService = selectionService;
            _chartObjectService = chartObjectService;
            _barService = barService;
            _templateService = templateService;
            _periodService = periodService;
            _displaySettingsService = displaySettingsService;
            _eventAggregator = eventAggregator;
            _frameService = frameService;
            _modelTracker = modelTracker;
            _markCalculator = markCalculator;
            _tradeTextBuilder = tradeTextBuilder;
            _dataFormatterService = dataFormatterService;
            _crossHairService = crossHairService;
            _extremasCalculator = extremasCalculator;
            _eventHandlerService = eventHandlerService;
            _localizationRegistry = localizationRegistry;
            _logger = logger;
            _drawRequestor = drawRequestor;
            _domainPeriodService = domainPeriodService;
            _cursorService = cursorService;
            _chartPropertyRegistry = chartPropertyRegistry;
            _zoomService = zoomService;
            _tradeObjectManipulator = tradeObjectManipulator;
            _contextFactory = contextFactory;
            _portfolioService = portfolioService;
        }

        /// <summary>
        /// Builds the FrameView for a frame in a fixed order: container, then chart view, then
        /// chart view model, then crosshair handler, then value ruler, then scroll view. The view
        /// models take their collaborators from the frame's own container, so the chart and its
        /// ruler share one set of per-frame services.
        /// </summary>
        public FrameView Create(IFrame frame)
        {
            // The new container is stored on the frame as well as used locally. The frame keeps a
            // reference to the container its views were built from.
            var container = frame.Container = CreateFrameContainer(frame);

            // The chart view is created before its model and registered as ISizeService before
            // anything is resolved from the container. Per-frame services built later that ask for
            // ISizeService therefore receive this view instance.
            var model = new ChildChartView(_eventAggregator, _drawRequestor, _displaySettingsService, _contextFactory);
            container.RegisterInstance<ISizeService>(model);

            // The X and Y transformation services, the layer factory and both holders come from
            // the frame container with PerContainerLifetime. The model therefore shares them with
            // the layers and handlers resolved in the same frame rather than getting fresh copies.
            model.Model = new ChildChartViewModel(_tradeObjectManipulator,_barService, _templateService,
                container.GetInstance<IXTransformationService>(), container.GetInstance<IYTransformationService>(),
                _eventAggregator,
                container.GetInstance<IChartLayerFactory>(), container.GetInstance<IFrameHolder>(),
                container.GetInstance<IEventHandlerHolder>(), _logger, _displaySettingsService);

            // Runs on every Create. When the crosshair is visible, the shared event handler
            // service is switched to the crosshair handler again as each new frame appears.
            RefreshLayers();

            // The ruler's layer factory depends on the frame type: MainFrameRulerLayerFactory for
            // bars, IndicatorFrameRulerLayerFactory for indicators, and NullLayerFactory for trend
            // frames.
            var yRuler = new ValueRulerView(
                new ValueRulerViewModel(container.GetInstance<IYRulerEventHandlerHolder>(),
                    container.GetInstance<IFrameHolder>(), _templateService,
                    container.GetInstance<IValueRulerLayerFactory>(), _logger, _eventAggregator),
                _eventAggregator, _drawRequestor, _displaySettingsService, _contextFactory );

            // Registering the ruler view after it is built lets later resolutions in this frame's
            // container reach this exact ruler.
            container.RegisterInstance(yRuler);
            // The scroll view model receives the chart view itself and the frame, not services
            // from the container.
            var scroll = new YScrollView(new YScrollViewModel(_eventAggregator, model, frame, _displaySettingsService));
            // Setting Tag to the frame lets code that only holds the FrameView find the frame it
            // shows.
            var frameView = new FrameView(model, yRuler, scroll, _templateService) {Tag = frame};

            // Trend frames keep their ruler but hide it. WPF's Hidden still reserves the ruler's
            // layout space, unlike Collapsed.
            if (frame.Type == FrameType.Trend)
                frameView.Ruler.Visibility = Visibility.Hidden;

            return frameView;
        }

        /// <summary>
        /// Affects only the shared event handler service. It does not touch this frame's layers
        /// despite the name, and it does nothing when the crosshair is not visible.
        /// </summary>
        private void RefreshLayers()
        {
            if (_layerVisibilityService.IsCrossHairVisible())
                _eventHandlerService.SetHandler(EventHandlerType.Crosshair);
        }

        /// <summary>
        /// Creates a new container for each call, so no two frames share per-container instances.
        /// RegisterCommon runs before the type-specific registrations. A FrameType other than Bars,
        /// Indicator or Trend throws ArgumentOutOfRangeException, and no container reaches the
        /// frame.
        /// </summary>
        private IContainer CreateFrameContainer(IFrame frame)
        {
            var container = new Container();

            RegisterCommon(container, frame);

            switch (frame.Type)
            {
                case FrameType.Bars:
                    CreateBarContainer(container);
                    break;
                case FrameType.Indicator:
                    CreateIndicatorContainer(container);
                    break;
                case FrameType.Trend:
                    CreateTrendContainer(container);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return container;
        }


        /// <summary>
        /// Trend frames register only the trend and vertical-line layers, with no grid, crosshair,
        /// selection or zoom layers. Their value ruler gets NullLayerFactory.
        /// </summary>
        private void CreateTrendContainer(IContainer container)
        {
            container.Register<TrendLayer>(new PerContainerLifetime());
            container.Register<TrendVerticalLinesLayer>(new PerContainerLifetime());
            container.Register<IChartLayerFactory, TrendFrameLayerFactory>(new PerContainerLifetime());
            container.Register<IValueRulerLayerFactory, NullLayerFactory>(new PerContainerLifetime());
            // The shared bar service is registered a second time, here under IValueRangeService,
            // so trend frames take their value range from bar data. Registration by type keeps it
            // separate from the bar-service registration in RegisterCommon.
            container.RegisterInstance(typeof(IValueRangeService), _barService, new NoDisposableLifetimeScope());
        }

        /// <summary>
        /// Static because it reads no fields. It takes LightInject's IServiceRegistry, while
        /// CreateBarContainer takes the IxneDor one, and the same Container is passed to both.
        /// </summary>
        private static void CreateIndicatorContainer(LightInject.IServiceRegistry container)
        {
            container.Register<GridVerticalLinesLayer>(new PerContainerLifetime());
            container.Register<GridHorizontalLinesLayer>(new PerContainerLifetime());

            container.Register<LevelLinesLayer>(new PerContainerLifetime());

            container.Register<ChartObjectsLayer>(new PerContainerLifetime());
            container.Register<TrendVerticalLinesLayer>(new PerContainerLifetime());

            container.Register<BalloonLayer>(new PerContainerLifetime());
            container.Register<SelectionLayer>(new PerContainerLifetime());
            container.Register<ZoomLayer>(new PerContainerLifetime());
            container.Register<CrossHairLayer>(new PerContainerLifetime());
            // Unlike bar and trend frames, each indicator frame gets its own
            // IndicatorValueRangeService, so value ranges are worked out per indicator frame
            // instead of from the bar service.
            container.Register<IValueRangeService, IndicatorValueRangeService>(new PerContainerLifetime());
            container.Register<IChartLayerFactory, IndicatorFrameLayerFactory>(new PerContainerLifetime());
            
            container.Register<MarksLayer>(new PerContainerLifetime());
            container.Register<ValueCrossHairLayer>(new PerContainerLifetime());
            // Indicator rulers get a marks layer and a value crosshair layer through
            // IndicatorFrameRulerLayerFactory, but no balloon layers for extremas or horizontal
            // lines.
            container.Register<IValueRulerLayerFactory, IndicatorFrameRulerLayerFactory>(new PerContainerLifetime());
        }

        /// <summary>
        /// The main price frame gets the fullest set of layers: the bar builder, domain background
        /// and lines, spread, candles, trading-system objects, and ruler balloons for extremas,
        /// values and horizontal lines.
        /// </summary>
        private void CreateBarContainer(IxneDor.Interfaces.IServiceRegistry container)
        {
            container.Register<IBarBuilder, BarBuilder>(new PerContainerLifetime());
            container.Register<DomainsBackgroundLayer>(new PerContainerLifetime());
            container.Register<GridVerticalLinesLayer>(new PerContainerLifetime());
            container.Register<GridHorizontalLinesLayer>(new PerContainerLifetime());
            container.Register<SpreadLayer>(new PerContainerLifetime());
            container.Register<DomainsLinesLayer>(new PerContainerLifetime());
            // Candles are registered behind ICandlesLayer, while the other layers here are
            // registered by their concrete type.
            container.Register<ICandlesLayer, CandlesLayer>(new PerContainerLifetime());

            container.Register<LevelLinesLayer>(new PerContainerLifetime());
            container.Register<ChartObjectsLayer>(new PerContainerLifetime());

            container.Register<TradingSystemObjectsLayer>(new PerContainerLifetime());

            container.Register<TrendVerticalLinesLayer>(new PerContainerLifetime());

            container.Register<BalloonLayer>(new PerContainerLifetime());
            container.Register<SelectionLayer>(new PerContainerLifetime());
            container.Register<ZoomLayer>(new PerContainerLifetime());
            container.Register<CrossHairLayer>(new PerContainerLifetime());

            container.Register<IChartLayerFactory, MainFrameLayerFactory>(new PerContainerLifetime());

            container.Register<MarksLayer>(new PerContainerLifetime());
            container.Register<ExtremasBaloonsLayer>(new PerContainerLifetime());
            container.Register<ValueRulerBalloonLayer>(new PerContainerLifetime());
            container.Register<HorizontalLineBalloonLayer>(new PerContainerLifetime());
            container.Register<ValueCrossHairLayer>(new PerContainerLifetime());

            // MainFrameRulerLayerFactory is the ruler factory only bar frames use, alongside the
            // extra ruler balloon layers registered just above.
            container.Register<IValueRulerLayerFactory, MainFrameRulerLayerFactory>(new PerContainerLifetime());
            // As in trend frames, the shared bar service doubles as the value range source for the
            // main frame.
            container.RegisterInstance(typeof(IValueRangeService), _barService, new NoDisposableLifetimeScope());
        }

        /// <summary>
        /// Registers what every frame type needs: the frame holder, all shared services, the event
        /// handlers and visitors, and the per-frame transformation and ruler plumbing. It runs
        /// before the type-specific methods.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void RegisterCommon(IContainer container, IFrame frame)
        {
            // The only instance built fresh for each frame here. It wraps the frame so services
            // resolved in this container can reach it through IFrameHolder.
            container.RegisterInstance<IFrameHolder>(new FrameHolder(frame));
            // Each shared service is registered with NoDisposableLifetimeScope. The same object
            // goes into every frame's container, so one frame's container is not treated as its
            // only holder.
            container.RegisterInstance(_portfolioService, new NoDisposableLifetimeScope());
            container.RegisterInstance(_barService, new NoDisposableLifetimeScope());
            container.RegisterInstance(_tradeObjectManipulator, new NoDisposableLifetimeScope());
            container.RegisterInstance(_templateService, new NoDisposableLifetimeScope());
            container.RegisterInstance(_periodService, new NoDisposableLifetimeScope());
            container.RegisterInstance(_displaySettingsService, new NoDisposableLifetimeScope());
            container.RegisterInstance(_eventAggregator, new NoDisposableLifetimeScope());
            container.RegisterInstance(_frameService, new NoDisposableLifetimeScope());
            container.RegisterInstance(_modelTracker, new NoDisposableLifetimeScope());
            container.RegisterInstance(_markCalculator, new NoDisposableLifetimeScope());
            container.RegisterInstance(_tradeTextBuilder, new NoDisposableLifetimeScope());
            container.RegisterInstance(_dataFormatterService, new NoDisposableLifetimeScope());
            container.RegisterInstance(_crossHairService, new NoDisposableLifetimeScope());
            container.RegisterInstance(_layerVisibilityService, new NoDisposableLifetimeScope());
            container.RegisterInstance(_tickService, new NoDisposableLifetimeScope());
            container.RegisterInstance(_chartTypeService, new NoDisposableLifetimeScope());
            container.RegisterInstance(_chartObjectService, new NoDisposableLifetimeScope());
            container.RegisterInstance(_selectionService, new NoDisposableLifetimeScope());
            container.RegisterInstance(_extremasCalculator, new NoDisposableLifetimeScope());
            container.RegisterInstance(_eventHandlerService, new NoDisposableLifetimeScope());
            container.RegisterInstance(_localizationRegistry, new NoDisposableLifetimeScope());
            container.RegisterInstance(_logger, new NoDisposableLifetimeScope());
            container.RegisterInstance(_drawRequestor, new NoDisposableLifetimeScope());
            container.RegisterInstance(_domainPeriodService, new NoDisposableLifetimeScope());
            container.RegisterInstance(_cursorService, new NoDisposableLifetimeScope());
            container.RegisterInstance(_chartPropertyRegistry, new NoDisposableLifetimeScope());
            container.RegisterInstance(_zoomService, new NoDisposableLifetimeScope());
            // The GDI service is taken from its static Instance, so every frame container shares
            // that one object as well.
            container.RegisterInstance<IGdiService>(GdiService.Instance, new NoDisposableLifetimeScope());

            // The input service uses PerContainerLifetime, so each frame has one input service
            // shared by everything resolved in that frame.
            container.Register<GALVENO.UI.Services.IInputService, GALVENO.UI.Services.InputService>(new PerContainerLifetime());

            // Handlers and visitors registered without a lifetime use LightInject's default
            // transient lifetime, so each resolution creates a new object.
            container.Register<CrossHairEventHandler>();
            container.Register<CrossHairLabelHandler>();
            container.Register<CrossHairSelectionHandler>();
            container.Register<DragChartHandler>();
            // Several types are registered both by concrete type and behind an interface. With
            // transient lifetime, resolving each one yields separate instances.
            container.Register<IDragChartHandler, DragChartHandler>();
            container.Register<ISelectionHandler, SelectionHandler>();
            container.Register<DragChartObjectsHandler>();
            container.Register<IDragChartObjectsHandler, DragChartObjectsHandler>();
            container.Register<ClickedPartsVisitor>();
            container.Register<IClickedPartsVisitor, ClickedPartsVisitor>();
            container.Register<MoveVisitor>();
            container.Register<IMoveVisitor, MoveVisitor>();
            container.Register<IMoveCompletedVisitor, MoveCompletedVisitor>();
            container.Register<ClickVisitor>();
            container.Register<IClickVisitor, ClickVisitor>();
            container.Register<SymbolDrawingEventHandler>();
            container.Register<SelectionRangeHandler>();
            container.Register<ChartEventHandler>();
            container.Register<HorizontalLineDrawingEventHandler>();
            container.Register<VerticalLineDrawingEventHandler>();
            // Chart object types such as TrendLine and the regression channels are registered next
            // to the generic drawing handlers that are closed over them.
            container.Register<TrendLine>();
            container.Register<VectorChartLineDrawingEventHandler<TrendLine>>();
            container.Register<TriangleDrawingEventHandler>();
            container.Register<EllipseDrawingEventHandler>();
            container.Register<ParallelogramDrawingEventHandler>();
            container.Register<TrendLineByAngleDrawingEventHandler>();
            container.Register<RegressionLine>();
            container.Register<StandardDeviationChannel>();
            container.Register<StandardErrorChannel>();
            container.Register<RaffRegressionChannel>();
            // Each channel type gets its own closed ChannelObjectBaseDrawingEventHandler
            // registration, so one generic handler covers all four channel objects.
            container.Register<ChannelObjectBaseDrawingEventHandler<RegressionLine>>();
            container.Register<ChannelObjectBaseDrawingEventHandler<StandardDeviationChannel>>();
            container.Register<ChannelObjectBaseDrawingEventHandler<StandardErrorChannel>>();
            container.Register<ChannelObjectBaseDrawingEventHandler<RaffRegressionChannel>>();
            container.Register<GannLineDrawingEventHandler>();
            container.Register<GannFanDrawingEventHandler>();
            container.Register<GannGridDrawingEventHandler>();
            container.Register<FibonacciRetracementDrawingEventHandler>();
            container.Register<FibonacciFanDrawingEventHandler>();
            container.Register<FibonacciTimeExtensionDrawingEventHandler>();
            container.Register<FibonacciArcDrawingEventHandler>();
            container.Register<FibonacciChannelDrawingEventHandler>();
            container.Register<FibonacciExpansionDrawingEventHandler>();
            container.Register<EquidistantChannelDrawingEventHandler>();
            container.Register<AndrewsPitchforkDrawingEventHandler>();
            container.Register<CommentDrawingEventHandler>();
            container.Register<ZoomDrawingEventHandler>();

            container.Register<FreeHandDrawingEventHandler>();

            container.Register<YRulerEventHandler>();
            container.Register<SymbolListViewModel>();

            container.Register<SelectedObjectsVisitor>();
            container.Register<ISelectedObjectsVisitor, SelectedObjectsVisitor>();

            // Both bar converters are transient, like the handlers.
            container.Register<PointFigureBarConverter>();
            container.Register<RenkoBarConverter>();

            // These services are singletons within one frame container. Create's GetInstance calls
            // for the X and Y transformation services and the ruler handler holder return the same
            // objects the layers and handlers in that frame use.
            container.Register<IYTransformationService, YTransformationService>(new PerContainerLifetime());
            // The ruler size is exposed through a lazy-loading proxy, registered as
            // IYRulerSizeService.
            container.Register<IYRulerSizeService, LazyLoadYRulerSizeSizeServiceProxy>(new PerContainerLifetime());
            container.Register<IYRulerEventAggregator, YRulerEventAggregator>(new PerContainerLifetime());
            container.Register<IYRulerEventHandlerService, YRulerEventHandlerService>(new PerContainerLifetime());
            container.Register<IYRulerEventHandlerHolder, YRulerEventHandlerHolder>(new PerContainerLifetime());
            container.Register<IXTransformationService, XTransformationService>(new PerContainerLifetime());
            container.Register<IEventHandlerFactory, EventHandlerFactory>(new PerContainerLifetime());
            container.Register<IEventHandlerHolder, EventHandlerHolder>(new PerContainerLifetime());
        }

        /// <summary>
        /// Only drops this factory's references to the services. It does not dispose them or any
        /// frame container, and _contextFactory is kept. Frames created earlier keep their own
        /// references through their containers.
        /// </summary>
        public void Dispose()
        {

            _portfolioService = null;
            _layerVisibilityService = null;
            _tickService = null;
            _chartTypeService = null;
            _selectionService = null;
            _chartObjectService = null;
            _barService = null;
            _templateService = null;
            _periodService = null;
            _displaySettingsService = null;
            _eventAggregator = null;
            _frameService = null;
            _modelTracker = null;
            _markCalculator = null;
            _tradeTextBuilder = null;
            _dataFormatterService = null;
            _crossHairService = null;
            _extremasCalculator = null;
            _eventHandlerService = null;
            _localizationRegistry = null;
            _logger = null;
            _drawRequestor = null;
            _domainPeriodService = null;
            _cursorService = null;
            _chartPropertyRegistry = null;
            _zoomService = null;
            _tradeObjectManipulator = null;
        }
    }
}
