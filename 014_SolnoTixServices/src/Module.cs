/*
 * Wires the services layer into the container. Initialize registers the queue requests and
 * diagnostic tasks first, then the streamer loggers and streamers, then the remaining services,
 * clients, mappers and collections. Registrations given PerContainerLifetime share one instance
 * per container; the rest get a new instance on each resolve. Config.Default is read both while
 * registering and inside one factory. IConfiguration is registered only if Config.Initialize has
 * run before Initialize is called.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel.Description;
using IxneDor.Diagnostics;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.Services;
using GALVENO.Services.Execution;
using GALVENO.Services.Localization;
using GALVENO.Services.Logging;
using GALVENO.Services.SystemEnvironment;
using SolnoTix.Services.AppCenter;
using SolnoTix.Services.Diagnostics.Tasks;
using SolnoTix.Services.Feedback;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Markets.PriceSubscription;
using SolnoTix.Services.News;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.OrderHandlers;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Behaviors;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.Server.ServerChecker;
using SolnoTix.Services.SessionManagement;
using SolnoTix.Services.Streaming;
using SolnoTix.Services.Streaming.Mappers;
using SolnoTix.Services.Streaming.Streamers;
using SolnoTix.Services.Tasks;
using SolnoTix.Services.TradingAdvisor;
using SolnoTix.Services.TradingHistory;
using LightInject;
using Prism.Modularity;
using Calleria.Services;
using ForexTrader.Services;
using IContainer = IxneDor.Interfaces.IContainer;

namespace SolnoTix.Services
{
	/// <summary>
	/// The virtual Initialize and the protected Container let a derived module register more
	/// services.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public class Module : IModule
	{
		/// <summary>
		/// Throws at construction, rather than at the first registration, when no container is
		/// given.
		/// </summary>
		public Module(IContainer container)
		{
			if(container == null)
				throw new ArgumentNullException(nameof(container));

			Container = container;
		}

		protected IContainer Container { get; }

		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		public virtual void Initialize()
		{
			// These three helpers register separate service types, so their order does not change
			// which implementation is resolved.
			RegisterRequest();

			RegisterLogger();

			RegisterStreamers();

			// One registration serves both registry interfaces, and BrandedModule's disclaimer
			// localization pulls it as ILocalizationRegistry.
			Container.RegisterMultiple<TraderLocalizationRegistry, ITraderLocalizationRegistry, ILocalizationRegistry>(new PerContainerLifetime());

			// No lifetime is given, so each consumer gets its own AdvancedTimer with its own event
			// subscription and timer, and disposing one leaves the others running.
			Container.Register<IAdvancedTimer, AdvancedTimer>();
			// The stopwatch, performance category and KPI services below are each kept as one
			// instance per container.
			Container.Register<IStopwatchService, StopwatchService>(new PerContainerLifetime());
			Container.Register<IPerformanceCategoryFactory, PerformanceCategoryFactory>(new PerContainerLifetime());

			Container.Register<IKpiLoginService, KpiLoginService>(new PerContainerLifetime());
            Container.Register<IKpiSearchService, KpiSearchService>(new PerContainerLifetime());
            Container.Register<IKpiChartTicketService, KpiChartTicketService>(new PerContainerLifetime());
            Container.Register<IKpiMultipleTicketService, KpiMultipleTicketService>(new PerContainerLifetime());

            Container.Register<IAccountFundsChecker, AccountFundsChecker>(new PerContainerLifetime());

            // RegisterRunnableService pairs each implementation with its service interface;
            // BrandedModule uses the same call for the watchlist service.
            Container.RegisterRunnableService<BrandedLocalizationService, ILocalizationService>();

            Container.RegisterRunnableService<AccountMarginService, IAccountMarginService>();

			// The factory runs at each resolve, so Config.Default is checked then. In debug mode
			// the client gets a factory for PerformanceTrackerBehavior; otherwise it gets a null
			// factory.
			Container.Register<ICalleriaClient>(factory => new CalleriaClient(Config.Default != null && Config.Default.IsDebugMode ? () => new PerformanceTrackerBehavior() : (Func<IEndpointBehavior>) null));

            // The research and Autochartist calls (the economic calendar); the research service's address is
            // the application configuration's endpoint.
            Container.Register<IFtpFacade, FtpFacade>();

            Container.Register<IMarketsService, MarketsService>(new PerContainerLifetime());

            Container.RegisterRunnableService<PriceSubscriptionService, IPriceSubscriptionService>();

            Container.Register<IWatchlistFactory, WatchlistFactory>(new PerContainerLifetime());

            Container.Register<ICachedMarketStore, CachedMarketStore>(new PerContainerLifetime());

            // Two IRequestQueue implementations share the service type and are told apart by the
            // names given here, which consumers must ask for.
            Container.Register<IRequestQueue, PellaLixRequestQueue>("PellaLixRequestQueue", new PerContainerLifetime());
			Container.Register<IRequestQueue, SingleThreadRequestQueue>("SingleThreadRequestQueue", new PerContainerLifetime());

            Container.RegisterRunnableService<MoneyService, IMoneyService>();
            Container.Register<ICurrencyService, CurrencyService>(new PerContainerLifetime());

            // Registered by concrete type with no lifetime, so each resolve of ComputePnlProcessor
            // or TradeMarginStreamerPnlProcessor builds a new one.
            Container.Register<ComputePnlProcessor>();
            Container.Register<TradeMarginStreamerPnlProcessor>();
            Container.Register<IPnlProcessorFactory, PnlProcessorFactory>(new PerContainerLifetime());

            Container.Register<IAppCenterClient, AppCenterClient>(new PerContainerLifetime());

            Container.Register<IFeedbackService, FeedbackService>();

			Container.Register<ILightStreamerQueueFacade, LightStreamerQueueFacade>();
			Container.Register<IQueueFacade, QueueFacade>(new PerContainerLifetime());

			// OrderHandler is the unnamed IOrderHandler; the error and cancel handlers go through
			// RegisterNamed alongside it.
			Container.RegisterNamed<IOrderHandler, ErrorOrderHandler>();
			Container.RegisterNamed<IOrderHandler, CancelOrderHandler>();
			Container.Register<IOrderHandler, OrderHandler>();

			Container.Register<INewsService, NewsService>(new PerContainerLifetime());

			Container.Register<INewsFilterBuilder, NewsFilterBuilder>(new PerContainerLifetime());

			Container.Register<ITradingAdvisorService, TradingAdvisorService>(new PerContainerLifetime());

			Container.Register<ITradingHistoryService, TradingHistoryService>();

			// Pending orders, DMA pending orders and open positions each have one shared
			// collection per container, taken from the Portfolio sub-namespaces.
			Container.Register<IPendingOrderCollection, Portfolio.PendingOrders.PendingOrderCollection>(new PerContainerLifetime());
			Container.Register<IDmaPendingOrderCollection, Portfolio.PendingOrders.DmaPendingOrderCollection>(new PerContainerLifetime());
			Container.Register<IOpenPositionCollection, Portfolio.Positions.OpenPositionCollection>(new PerContainerLifetime());

			// Each mapper is keyed by the DTO type it maps, so IMapper<T> resolves to one mapper
			// per T.
			Container.Register<IMapper<ClientAccountMarginDTO>, AccountMarginMapper>();
			Container.Register<IMapper<PriceDTO>, PriceMapper>();
			Container.Register<IMapper<OrderDTO>, OrderMapper>();
			Container.Register<IMapper<DataObjects.TradeMarginDTO>, TradeMarginMapper>();
			Container.Register<IMapper<QuoteDTO>, QuoteMapper>();
			Container.Register<IMapper<DataObjects.Alerts.PriceAlertDTO>, PriceAlertMapper>();

			// The fully qualified name ties ITimer to the CiTimer in IxneDor.Diagnostics.
			Container.Register<ITimer, IxneDor.Diagnostics.CiTimer>();

			// The server registry is shared, while each resolve of IServerChecker gets a new
			// checker.
			Container.Register<IServerRegistry, ServerRegistry>(new PerContainerLifetime());

			Container.Register<IServerChecker, ServerChecker>();

			// Without an earlier Config.Initialize, IConfiguration is not registered here, and
			// whatever needs it can't get it from this module.
			if (Config.Default != null)
				Container.RegisterInstance<IConfiguration>(Config.Default);

            // The request processors, the task processor and the AppCenter service are registered
            // through RegisterRunnable, with no service interface given here.
            Container.RegisterRunnable<RequestProcessor>();
			Container.RegisterRunnable<MultithreadRequestProcessor>();

			Container.Register<ITaskQueue, TaskQueue>(new PerContainerLifetime());
			Container.RegisterRunnable<TasksProcessor>();

			Container.RegisterRunnable<AppCenterService>();
			// Both IBehavior registrations are named by their type's full name so they can coexist
			// under one service type.
			Container.Register<IBehavior, AppCenterDescriptionSetupBehavior>(typeof(AppCenterDescriptionSetupBehavior).FullName, new PerContainerLifetime());
			Container.Register<IBehavior, DataBindingLoggingBehavior>(typeof(DataBindingLoggingBehavior).FullName, new PerContainerLifetime());

			// The trading API client and DmaTradingClient are shared per container, while
			// ITradingApiServiceV2 has no lifetime and is built anew each time.
			Container.Register<ITradingApiService, TradingApiClient>(new PerContainerLifetime());
			Container.Register<ITradingApiServiceV2, TradingApiServiceV2>();
			Container.Register<DmaTradingClient>(new PerContainerLifetime());

			Container.Register<Server.Contracts.ISessionService, SessionServiceClient>(new PerContainerLifetime());

			Container.Register<ITaskRunner, TaskRunner>(new PerContainerLifetime());

			Container.Register<IEnvironmentService, EnvironmentService>(new PerContainerLifetime());

			// One ISession per container, so every AdvancedTimer reads the same session's
			// ServerSettings.
			Container.Register<ISession, Session>(new PerContainerLifetime());
		}

		private void RegisterStreamers()
		{
			// LsClient has no lifetime, so each resolve gives a new client, while both streamers
			// below are shared per container and named like the request queues.
			Container.Register<ILsClient, LsClient>();

			Container.Register<IStreamer, PellaLixStreamer>("PellaLixStreamer", new PerContainerLifetime());
			Container.Register<IStreamer, DmaStreamer>("DmaStreamer", new PerContainerLifetime());

            // StreamerTracker is registered for both IRunnable and IStreamerTracker with one
            // per-container lifetime.
            Container.RegisterMultiple<StreamerTracker, IRunnable, IStreamerTracker>(new PerContainerLifetime());
            Container.Register<IThreadService, ThreadService>(new PerContainerLifetime());
		}

		private void RegisterLogger()
		{
			// Each streamer kind has its own logger service, one instance per container.
			Container.Register<ILightStreamerLogger, LightStreamerLogger>(new PerContainerLifetime());
			Container.Register<IStreamerLogger, StreamerLogger>(new PerContainerLifetime());
			Container.Register<IOrderStreamerLogger, OrderStreamerLogger>(new PerContainerLifetime());
			Container.Register<IPriceStreamerLogger, PriceStreamerLogger>(new PerContainerLifetime());
			Container.Register<IQuoteStreamerLogger, QuoteStreamerLogger>(new PerContainerLifetime());
			Container.Register<IAccountMarginStreamerLogger, AccountMarginStreamerLogger>(new PerContainerLifetime());
			Container.Register<ITradeMarginStreamerLogger, TradeMarginStreamerLogger>(new PerContainerLifetime());

			Container.Register<IRequestProcessorLogger, RequestProcessorLogger>(new PerContainerLifetime());

			// The streamers ask for their adapters' logs by the adapter's type.
			Container.Register<Type, INamedLogger>((factory, type) => new NamedLogger(type));
		}

		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		private void RegisterRequest()
		{
			Container.Register<SubscribeMarketRequest>();
			Container.Register<SubscribeMarketsRequest>();
			Container.Register<UnSubscribeMarketRequest>();
			Container.Register<UnSubscribeMarketsRequest>();

			// The queue facade takes its requests from the container, a new one for each call.
			Container.Register<Queues.Requests.Trade.CancelOrderRequest>();
			Container.Register<ChangePasswordRequest>();
			Container.Register<ClientMessageReplyRequest>();
			Container.Register<DeletePriceAlertRequest>();
			Container.Register<DeleteProfileRequest>();
			Container.Register<DeleteWatchlistRequest>();
			Container.Register<FullSearchWithTagsRequest>();
			Container.Register<GetClientAccountMarginRequest>();
			Container.Register<GetClientAndTradingAccountRequest>();
			Container.Register<GetClientMessagesRequest>();
			Container.Register<GetClientPreferenceRequest>();
			Container.Register<GetClientPreferencesRequest>();
			Container.Register<GetExistingProfilesRequest>();
			Container.Register<GetLookupsRequest>();
			Container.Register<GetManagedClientAccountsMarginRequest>();
			Container.Register<GetManagedClientsRequest>();
			Container.Register<GetNewsDetailRequest>();
			Container.Register<GetOpenPositionRequest>();
			Container.Register<GetOrderRequest>();
			Container.Register<GetPriceAlertsRequest>();
			Container.Register<GetPriceBarsRequest>();
			Container.Register<GetPriceTicksRequest>();
			Container.Register<GetServerSettingsRequest>();
			Container.Register<GetTranslationRequest>();
			Container.Register<GetVersionInformationRequest>();
			Container.Register<GetWatchlistsRequest>();
			Container.Register<ListActiveOrdersRequest>();
			Container.Register<ListCfdMarketsRequest>();
			Container.Register<ListMarketInformationSearchRequest>();
			Container.Register<ListNewsHeadlinesRequest>();
			Container.Register<ListOpenPositionsRequest>();
			Container.Register<ListStopLimitOrderHistoryRequest>();
			Container.Register<ListTradeHistoryRequest>();
			Container.Register<LoadMissingMarketsRequest>();
			Container.Register<LoginRequest>();
			Container.Register<LogoutRequest>();
			Container.Register<Queues.Requests.Trade.OrderRequest>();
			Container.Register<SaveClientPreferenceRequest>();
			Container.Register<SavePriceAlertRequest>();
			Container.Register<SaveProfileRequest>();
			Container.Register<SaveWatchlistRequest>();
			Container.Register<SaveWatchListsRequest>();
			Container.Register<SearchWithTagsRequest>();
			Container.Register<SimulateTradeRequest>();
			Container.Register<SubmitFeedbackRequest>();
			Container.Register<TagLookupRequest>();
			Container.Register<TradeRequest>();
			Container.Register<Queues.Requests.Trade.UpdateOrderRequest>();
			Container.Register<Queues.Requests.Trade.UpdateTradeRequest>();

			// The diagnostic tasks share IDiagnosticTask and are told apart by names equal to
			// their class names.
			Container.Register<IDiagnosticTask, CommonNetStatisticsTask>("CommonNetStatisticsTask");

			Container.Register<IDiagnosticTask, TraceRouteTask>("TraceRouteTask");

			Container.Register<IDiagnosticTask, PingTask>("PingTask");

			Container.Register<IDiagnosticTask, DNSTask>("DNSTask");

			Container.Register<IDiagnosticTask, TelnetTask>("TelnetTask");
		}
	}
}
