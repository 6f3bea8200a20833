/*
 * Chart holds the zoom constants and clamps zoom factors into fixed ranges. ChartBootstrapper
 * resolves a set of application-wide services once, in its static constructor, from the global
 * service locator. Initialize then builds a fresh LightInject container for each chart, registers
 * those shared instances, constructs the chart services in dependency order and hands the
 * container to the parent view model. It also carries a KPI ticket between the two event
 * aggregators: a global assignment event stores the ticket for the matching model, and the local
 * first-render event republishes it globally. Initialize must run before Dispose, which
 * unsubscribes both handlers and disposes the container.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using LightInject;
using Microsoft.Practices.ServiceLocation;
using ServiceLocator = Microsoft.Practices.ServiceLocation.ServiceLocator;
using Prism.Events;
using IxneDor;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.Services;
using GALVENO.Services.Execution;
using GALVENO.Services.Time;
using SolnoTix;
using GALVENO.UI;
using GALVENO.UI.Events.Performance;
using GALVENO.UI.Extensions;
using GALVENO.UI.Interfaces;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ContextMenus;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers;
using SolnoTix.Charts.Layers.DateRuler;
using SolnoTix.Charts.Layers.Drawing.Dates;
using SolnoTix.Charts.Layers.Factories;
using SolnoTix.Charts.Services;
using SolnoTix.Charts.Services.DataInspection;
using SolnoTix.Charts.ViewModels;
using SolnoTix.Charts.Views;
using SolnoTix.Controls;
using SolnoTix.Services.Portfolio;

namespace SolnoTix.Charts
{
	public static class Chart
	{
		
		public static readonly decimal DefaultZoomX = 1;
		public static readonly decimal DefaultZoomY = 1;

		public static readonly decimal StepZoomX = (decimal)1.1;
		public static readonly decimal StepZoomY = (decimal)1.1;

		public static readonly decimal BarWidth = 10;

		/// <summary>
		/// Derived from the bar width: 1 / 10 = 0.1, so the smallest X zoom is one tenth of the
		/// default.
		/// </summary>
		private static readonly decimal MinZoomX = 1 / BarWidth;
	    private static readonly decimal MinZoomY = (decimal)0.01;

		private static readonly decimal MaxZoomY = 50;
		private static readonly decimal MaxZoomX = 50;
		

		/// <summary>
		/// Bounds are inclusive. For example, 0.05 becomes 0.1, 60 becomes 50, and 1.1 passes
		/// through unchanged.
		/// </summary>
		public static decimal NormalizeZoomX(decimal value)
		{
		    if (value < MinZoomX) return MinZoomX;
		    return value > MaxZoomX ? MaxZoomX : value;
		}

		/// <summary>
		/// Same clamp over [0.01, 50]: 0.001 becomes 0.01, 75 becomes 50, 2 stays 2.
		/// </summary>
		public static decimal NormalizeZoomY(decimal value)
		{
		    if (value < MinZoomY) return MinZoomY;
		    return value > MaxZoomY ? MaxZoomY : value;
		}
	}

	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public abstract class ChartBootstrapper : IChartBootstrapper, IDisposable
	{
        /// <summary>
        /// These statics are shared by every bootstrapper instance and are filled once in the
        /// static constructor, so the global ServiceLocator must be configured before
        /// ChartBootstrapper is first used.
        /// </summary>
        private static readonly IGdiService gdiService;
        private static readonly IDispatcher Dispatcher;
        private static readonly ILocalizationRegistry localizationRegistry;
        private static readonly ILogger Logger;
        private static readonly IChartPropertyRegistry ChartPropertyRegistry;
        private static readonly ITaskQueue TaskQueue;
        private static readonly IDockingService DockingService;
        private static readonly IContextMenuProvider contextMenuProvider;
        private static readonly IWindowsManager WindowsManager;
        private static readonly IApplication Application;

		/// <summary>
		/// Exposes the shared static instance rather than anything built for this chart's
		/// container.
		/// </summary>
		protected internal ILocalizationRegistry LocalizationRegistry
		{
			get { return localizationRegistry; }
		}
		internal IGdiService GdiService
		{
			get { return gdiService; }
		}
		/// <summary>
		/// Assigned at the start of Initialize and null before it runs; like the other private-set
		/// properties here, it is written only by Initialize.
		/// </summary>
		protected internal IEventAggregator GlobalEventAggregator
		{
			get;
			private set;
		}
		protected internal IModelTracker ModelTracker
		{
			get;
			private set;
		}
		internal IDateLayerFactory LayerFactory
		{
			get;
			private set;
		}
		protected internal ITimeService TimeService
		{
			get;
			private set;
		}
		protected IContainer Container
		{
			get;
			private set;
		}
		public ITemplateService TemplateService
		{
			get;
			private set;
		}
		public IDrawRequestor DrawingRequestor
		{
		    get;
		    private set;
		}
		public IChartTypeService ChartTypeService
		{
			get;
			private set;
		}
		public IBarService BarService
		{
			get;
			private set;
		}
		public IExtremasCalculator ExtremasCalculator
		{
			get;
			private set;
		}
		public IEventHandlerService EventHandlerService
		{
			get;
			private set;
		}
		public ITradeTextBuilder TradeTextBuilder
		{
			get;
			private set;
		}
		public IZoomService ZoomService
		{
			get;
			private set;
		}
		protected IDataFormatterService DataFormatterService
		{
			get;
			private set;
		}
		protected IPeriodService PeriodService
		{
			get;
			private set;
		}
		public IDisplaySettingsService DisplaySettingsService
		{
			get;
			private set;
		}
		protected ITickService TickService
		{
			get;
			private set;
		}
		protected IListItemFactory ListItemFactory
		{
			get;
			private set;
		}
		internal IFrameViewFactory FrameViewFactory
		{
			get; 
			private set;
		}
		internal ILayerVisibilityService LayerVisibilityService
		{
			get;
			private set;
		}
		public IEventAggregator EventAggregator
		{
			get;
			private set;
		}
        public IContextMenuProvider ContextMenuProvider
        {
            get { return contextMenuProvider; }
        }

        /// <summary>
        /// Runs once for the type. An exception from any lookup here surfaces as a
        /// TypeInitializationException, and the type stays unusable afterwards. The GDI service
        /// comes from Layers.GdiService.Instance, not from the locator.
        /// </summary>
        static ChartBootstrapper()
        {
            var locator = ServiceLocator.Current;
            TaskQueue = locator.GetInstance<ITaskQueue>();
            Dispatcher = locator.GetInstance<IDispatcher>();
            localizationRegistry = locator.GetInstance<ILocalizationRegistry>();
            gdiService = Layers.GdiService.Instance;
            Logger = locator.GetInstance<ILogger>();
            ChartPropertyRegistry = locator.GetInstance<IChartPropertyRegistry>();
            contextMenuProvider = locator.GetInstance<IContextMenuProvider>();
            DockingService = locator.GetInstance<IDockingService>();
            WindowsManager = locator.GetInstance<IWindowsManager>();
            Application = locator.GetInstance<IApplication>();
        }

        protected abstract ITradeTextBuilder CreateTradeTextBuilder();

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		public virtual IContainer Initialize(IChartView view, IInstrumentChartViewModel parentModel)
		{
			GlobalEventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
			Container = new Container();
			// The container registers itself so that resolved types can take IContainer as a
			// dependency. It and the shared task queue use NoDisposableLifetimeScope.
			Container.Register<IContainer>(factory => Container, new NoDisposableLifetimeScope());
            Container.Register<ITaskQueue>(factory => TaskQueue, new NoDisposableLifetimeScope());

            Container.Register<IWebClient, GALVENO.Services.WebClient>();
			Container.RegisterInstance(WindowsManager);
            Container.RegisterInstance(localizationRegistry);
			Container.RegisterInstance(ChartPropertyRegistry);
			Container.RegisterInstance(ServiceLocator.Current.GetInstance<IInteractionService>());
			Container.RegisterInstance(Dispatcher);
			Container.RegisterInstance(Logger);
			Container.RegisterInstance(gdiService);
            Container.RegisterInstance(Application);

            Container.RegisterInstance(ServiceLocator.Current.GetInstance<IReflectionService>());
            // PerContainerLifetime gives one instance per chart container, not one per resolve.
            Container.Register<ITradeObjectManipulator, TradeObjectManipulator>(new PerContainerLifetime());
			Container.Register<PointFigureBarConverter>(new PerContainerLifetime());
			Container.Register<RenkoBarConverter>(new PerContainerLifetime());
			Container.Register<HeikinAshiInspectionDataProvider>(new PerContainerLifetime());
			Container.Register<PointFigureInspectionDataProvider>(new PerContainerLifetime());
			Container.Register<RenkoInspectionDataProvider>(new PerContainerLifetime());
			Container.Register<PriceBarInspectionDataProvider>(new PerContainerLifetime());
		    Container.Register<ITradingCalculationsService,TradingCalculationsService>(new PerContainerLifetime());

            Container.RegisterInstance(ServiceLocator.Current.GetInstance<IPortfolioService>());
			
			// Register records the instance in the container and returns it, so each hand-built
			// service can also be found by later container lookups.
			EventAggregator = Register<IEventAggregator>(new EventAggregator());
		    DrawingRequestor = Register<IDrawRequestor>(new DrawingRequestor(EventAggregator, Dispatcher));
		    // Drawing is switched off on the requestor before any service that depends on it is
		    // constructed; nothing later in this method switches it back on.
		    DrawingRequestor.IsDrawingEnabled = false;

			TemplateService = Register<ITemplateService>(new TemplateService(DrawingRequestor, EventAggregator));
			var domainPeriodService = Register<IDomainPeriodService>(new DomainPeriodService(DrawingRequestor));
			PeriodService = Register<IPeriodService>(new PeriodService(DrawingRequestor));
			
            // Registered ahead of the ChartTypeService lookup below, so resolving that service
            // sees these registrations.
            Container.RegisterMultiple<NullDataExporter, IRenkoDataExporter, IPointFiguresExporter>();
			Container.Register<IChartTypeService, ChartTypeService>(new PerContainerLifetime());

			ChartTypeService = Container.GetInstance<IChartTypeService>();
			
			var chartObjectService = Register<IChartObjectService>(new ChartObjectService(DrawingRequestor,Logger));
			var crossHairService = Register<ICrossHairService>(new CrossHairService(DrawingRequestor));
			DataFormatterService = Register<IDataFormatterService>(new DataFormatterService(DrawingRequestor));

			LayerVisibilityService = Register<ILayerVisibilityService>(new LayerVisibilityService(DrawingRequestor, EventAggregator));

			TickService = Register<ITickService>(new TickService(DrawingRequestor));

			Register<ISelectionService>(new SelectionService(DrawingRequestor));
			Register<ICursorService>(new CursorService(view, localizationRegistry));

			var viewSizeProvider = Register<IViewSizeProvider>(new ViewSizeProvider(view));
			// One FrameService instance is registered under both IFrameService and this
			// namespace's IServiceLocator. The latter is what parentModel.Initialize receives near
			// the end of the method.
			var frameService = new FrameService(EventAggregator, ChartTypeService, Container);
			Container.RegisterInstance<IFrameService>(frameService);
			Container.RegisterInstance<Interfaces.IServiceLocator>(frameService);

			// This service is not registered in the container. It receives frameService.GetDefault
			// as a delegate wrapped in FrameSource, so the default frame is read through the
			// delegate instead of being captured here.
			var indicatorValueRangeService = new IndicatorValueRangeService(new FrameSource(frameService.GetDefault),
				chartObjectService, EventAggregator);

		    BarService = Register<IBarService>(new BarService(EventAggregator, TemplateService, indicatorValueRangeService));
			DisplaySettingsService = Register<IDisplaySettingsService>(new DisplaySettingsService(EventAggregator, DrawingRequestor, BarService, TemplateService));
			
			ModelTracker = Register<IModelTracker>(new ModelTracker(TemplateService, domainPeriodService, PeriodService,
				BarService, DataFormatterService, DisplaySettingsService,
				LayerVisibilityService, EventAggregator, TickService, frameService, chartObjectService, DockingService,
                GlobalEventAggregator,crossHairService));
			
			// The size service is resolved as a lazy-load proxy over DateRulerView, and that one
			// instance is shared by XTransformationService and DateRulerLayer.
			Container.Register<ISizeService, LazyLoadSizeServiceProxy<DateRulerView>>(new PerContainerLifetime());
			var sizeService = Container.GetInstance<ISizeService>();
			var xTransformationService = Register<IXTransformationService>(new XTransformationService(BarService, PeriodService,
				DisplaySettingsService, sizeService, EventAggregator, TemplateService));
			

			ExtremasCalculator = Register<IExtremasCalculator>(new ExtremasCalculator(BarService,
				domainPeriodService,
				xTransformationService,
				EventAggregator, PeriodService, LayerVisibilityService));
			var markCalculator = Register<IMarkCalculator>(new MarkCalculator(GdiService, BarService, xTransformationService, PeriodService, TemplateService));
			// The three date layers are built directly and reach the rest of the chart only
			// through DateLayerFactory; they are not registered themselves.
			var dateCrossHairLayer = new DateCrossHairLayer(GdiService, DataFormatterService, crossHairService, TemplateService, BarService, PeriodService, xTransformationService, DisplaySettingsService);
			var dateRulerLayer = new DateRulerLayer(GdiService, TemplateService, sizeService, markCalculator, DataFormatterService, PeriodService);
			var dateBalloonLayer = new DateBalloonLayer(GdiService, TemplateService, chartObjectService, xTransformationService, DataFormatterService, BarService, PeriodService);
			LayerFactory = Register<IDateLayerFactory>(new DateLayerFactory(dateCrossHairLayer, dateRulerLayer,
				LayerVisibilityService, dateBalloonLayer));

			Container.Register<IChartInteractionService, ChartInteractionService>(new PerContainerLifetime());

			// This is a factory keyed on a Graphics argument: each resolve with a Graphics builds
			// a new Context bound to the localization registry.
			Container.Register<Graphics, IDrawingContext>((f, g) => new Context(g, localizationRegistry));
			// With no lifetime argument LightInject treats the registration as transient; the
			// single instance resolved next is the one kept in EventHandlerService.
			Container.Register<IEventHandlerService, EventHandlerService>();

			EventHandlerService = Container.GetInstance<IEventHandlerService>();

			ZoomService = Register<IZoomService>(new ZoomService(DrawingRequestor, viewSizeProvider, 
				ModelTracker,xTransformationService, DisplaySettingsService));

			TimeService = ServiceLocator.Current.GetInstance<ITimeService>();

			ListItemFactory = Register<IListItemFactory>(new ListItemFactory(LocalizationRegistry));

			// This abstract hook runs partway through Initialize. An override can use properties
			// assigned above, such as ZoomService or ListItemFactory, but FrameViewFactory is
			// still null at this point.
			TradeTextBuilder = Register<ITradeTextBuilder>(CreateTradeTextBuilder());
		    
			Container.Register<IFrameViewFactory, FrameViewFactory>(new PerContainerLifetime());

			// The view model is registered together with a factory that wraps a given
			// SymbolListViewModel in a new SymbolListView.
			Container.Register<SymbolListViewModel>();
			Container.Register<SymbolListViewModel, SymbolListView>((factory, value) => new SymbolListView(value));
			Container.Register<DateRuleViewModel>();
			
			FrameViewFactory = Container.GetInstance<IFrameViewFactory>();
			
			
			// The parent model is initialized with this bootstrapper and the frame service, then
			// tracked by ModelTracker, then given its view. OnKpiTicketAssignEvent depends on
			// ModelTracker.Model being set here.
			parentModel.Initialize(this, Container.GetInstance<Interfaces.IServiceLocator>());
			ModelTracker.Initialize(parentModel);
			parentModel.View = view;
			

			// Both events are kept in properties so that Dispose can unsubscribe the same handlers
			// from the same event objects.
			KpiTicketAssignEventGlobal = this.GlobalEventAggregator.GetEvent<KpiTicketAssignEvent>();

            KpiTicketAssignEventGlobal.Subscribe(OnKpiTicketAssignEvent);

			FirstTimeDrawEventLocal = EventAggregator.GetEvent<ChartWasFirstTimeRenderedEvent>();
			FirstTimeDrawEventLocal.Subscribe(OnChartWasFirstTimeRenderedEvent);
			return Container;
		}

        /// <summary>
        /// This handler listens on the global aggregator, where assignments meant for other charts
        /// also arrive. With no tracked model it unsubscribes and returns. When the ModelId matches
        /// the tracked model's Id, it stores the ticket and unsubscribes, so only the first
        /// matching ticket is kept. Non-matching events leave it subscribed.
        /// </summary>
        private void OnKpiTicketAssignEvent(KpiTicketAssignEventArgs args)
		{
			if (ModelTracker?.Model == null)
			{
				this.KpiTicketAssignEventGlobal.Unsubscribe(OnKpiTicketAssignEvent);
				return;
			}

			if (this.ModelTracker?.Model?.Id == args.ModelId)
			{
				this.kpiTicket = args.KpiTicket;
				
				this.KpiTicketAssignEventGlobal.Unsubscribe(OnKpiTicketAssignEvent);
			}
		}

        /// <summary>
        /// When disposing is false nothing happens. Otherwise both handlers are unsubscribed, the
        /// event references are cleared, and the per-chart container is disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.FirstTimeDrawEventLocal.Unsubscribe(this.OnChartWasFirstTimeRenderedEvent);
                this.FirstTimeDrawEventLocal = null;

                this.KpiTicketAssignEventGlobal.Unsubscribe(this.OnKpiTicketAssignEvent);
                this.KpiTicketAssignEventGlobal = null;

                this.Container.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
		
		/// <summary>
		/// The local argument is ignored. Each local first-render event publishes the stored ticket
		/// on the global aggregator; the ticket keeps its initial value if no matching assignment
		/// has arrived.
		/// </summary>
		private void OnChartWasFirstTimeRenderedEvent(object args)
		{
			GlobalEventAggregator.GetEvent<ChartWasFirstTimeRenderedEvent>()?.Publish(kpiTicket);
		}

		/// <summary>
		/// Registers o under the static type T, not its runtime type, so passing the interface as T
		/// decides which key later lookups use.
		/// </summary>
		private T Register<T>(T o)
		{
			Container.RegisterInstance(o);
			return o;
		}

        private KpiTicketAssignEvent KpiTicketAssignEventGlobal { get; set; }

        private ChartWasFirstTimeRenderedEvent FirstTimeDrawEventLocal { get; set; }
		/// <summary>
		/// Written only by OnKpiTicketAssignEvent and read only by
		/// OnChartWasFirstTimeRenderedEvent.
		/// </summary>
		private Guid kpiTicket = Guid.Empty;
        
	}
}
