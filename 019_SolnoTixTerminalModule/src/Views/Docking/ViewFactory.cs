/*
 * Builds the terminal's dockable panels, chart windows and fixed shell parts by wiring view models
 * to the services they need and wrapping them in views. The constructor first stores each injected
 * service in a read-only field. It then registers one private creation method per view key, so
 * panels are built later, when a key is requested, rather than at construction. Most creation
 * methods follow the same path: an optional GridModel drawn from the property registry, then a
 * view model, then a ContentDockableViewModel carrying a localization title key and an initial
 * size, and finally the view. Only the chart path reuses view instances, through a small pool, and
 * the public Get methods and CreateShell build the shell's fixed parts outside the registration
 * table.
 */
using GALVENO.Services;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Localization;
using GALVENO.Services.Storage;
using GALVENO.Services.Time;
using SolnoTix.Interfaces;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using GALVENO.UI.ViewModels.Panels;
using GALVENO.UI.Themes;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.ChartHistory;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Services.Info;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Localization;
using SolnoTix.Services.News;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.SessionManagement;
using SolnoTix.Services.TradingAdvisor;
using SolnoTix.Services.TradingHistory;
using SolnoTix.UI.Business;
using SolnoTix.UI.Business.BarData;
using SolnoTix.UI.Business.ChartTemplates;
using SolnoTix.UI.Business.Printing;
using SolnoTix.UI.Business.Sound;
using SolnoTix.UI.ViewModels.InstrumentChart.ChildModels;
using SolnoTix.TerminalModule.Business;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.Controls.GridView;
using GoogleAnalytics.Services;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Notifications;
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode;
using SolnoTix.TerminalModule.Services.CommandLine;
using SolnoTix.TerminalModule.Business.Workspaces;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.ViewModels.Dialogs.Positions;
using SolnoTix.TerminalModule.ViewModels.Dialogs.Trading;
using SolnoTix.TerminalModule.ViewModels.InstrumentChart;
using SolnoTix.TerminalModule.ViewModels.Lists.Activity;
using SolnoTix.TerminalModule.ViewModels.Lists.Markets.Watchlists;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList;
using SolnoTix.TerminalModule.ViewModels.Lists.Orders;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.TerminalModule.ViewModels.Properties.Helpers;
using SolnoTix.TerminalModule.ViewModels.TradingAccountSelector;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics;
using SolnoTix.TerminalModule.Business.Storage.Settings;
using SolnoTix.TerminalModule.ViewModels.Lists;
using SolnoTix.TerminalModule.ViewModels.Lists.Markets;
using SolnoTix.TerminalModule.ViewModels.Lists.Markets.SearchForMarket;
using SolnoTix.TerminalModule.Views.Lists;
using SolnoTix.TerminalModule.Views.Lists.Instruments;
using Prism.Events;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using IxneDor.Interfaces;
using IxneDor.Logging;
using SolnoTix.Services.Markets;
using SolnoTix;
using SolnoTix.UI.Business.Docking;
using LightInject;

namespace SolnoTix.TerminalModule.Views.Docking
{
    /// <summary>
    /// Suppresses the code-analysis class-coupling rule, which this type trips because it
    /// references the many service, view and view model types it wires together; the attribute
    /// affects analysis only, not run-time behaviour.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class ViewFactory : ChartViewFactoryBase
    {
        private readonly IPriceProvider _priceProvider;
        private readonly IDataFormatter _dataFormatter;
        private readonly IEventAggregator _eventAggregator;
        private readonly ITraderLocalizationRegistry _localizationRegistry;
        private readonly IPortfolioService _portfolioService;
        private readonly ITraderInteractionService _interactionService;
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly ITradingAdvisorService _tradingAdvisorService;
        private readonly IMarketsService _marketsService;
        private readonly ISessionManager _sessionManager;
        private readonly IMessageService _messageService;
        private readonly INewsService _newsService;
        private readonly ITradingService _tradingService;
        private readonly IAlertService _alertService;
        private readonly IAlertCommands _alertCommands;
        private readonly IListItemFactory _listItemFactory;
        private readonly IUrlService _urlService;
        private readonly ILogger _logger;
        private readonly ISession _session;
        private readonly IDataSeriesService _dataSeriesService;
        private readonly IChartWindowHistoryService _chartWindowHistoryService;
        private readonly ITerminalWorkspaceService _terminalWorkspaceService;
        private readonly IFileSystem _fileSystem;
        private readonly IStorageService _storageService;
        private readonly IDispatcher _dispatcher;
        private readonly IChartTemplateService _chartTemplateService;
        /// <summary>
        /// Delegates rather than built instances. Neither is invoked in this class: both go
        /// unchanged to ShellViewModel in CreateShell, which decides when to produce a selector.
        /// </summary>
        private readonly Func<G2TradingAccountSelector> _getG2TradingAccountSelector;
        private readonly Func<TradingAccountSelectorBase> _getTradingAccountSelectorBase;
        private readonly ITerminalSettingsService _settingsService;
        private readonly IGridSettingService _gridSettingService;
        private readonly IPathBuilder _pathBuilder;
        private readonly ITradingSystemCategorizer _tradingSystemCategorizer;
        private readonly IRegionManager _regionManager;
        private readonly IIndicatorCategorizer _indicatorCategorizer;
        private readonly IThemeRegistry _themeRegistry;
        private readonly ISoundService _soundService;
        private readonly ILocalizationService _localizationService;
        private readonly IBrandedApplication _application;
        private readonly IPrintingService _printingService;
        private readonly ITimeService _timeService;
        private readonly IAccountMarginService _accountMarginService;
        /// <summary>
        /// Read only by CreateOpenPositionsListView, which hands it to OpenPositionsListViewModel.
        /// </summary>
        private readonly IObjectFactory _openPositionListFactory;
        private readonly IInstrumentCommands _instrumentCommands;
        private readonly IViewCommands _viewCommands;
        private readonly ITerminalDockingService _terminalDockingService;
        private readonly IInstrumentService _instrumentService;
        private readonly IServerRegistry _serverRegistry;
        private readonly ILoginFlowManager _loginFlowManager;
        private readonly IApplicationLifetimeManager _applicationLifetimeManager;
        /// <summary>
        /// None of these three factories is invoked here; they are forwarded so the receiving view
        /// models create dialog models themselves. The close-all factory goes to
        /// AccountDetailsViewModel, the cancel-all factory to both AccountDetailsViewModel and
        /// PendingOrdersListViewModel, and the workspace-name factory to ManageWorkspacesViewModel.
        /// </summary>
        private readonly Func<CloseAllPositionsViewModel> _factoryCloseAllPositionsViewModel;
        private readonly Func<CancelAllOrdersViewModel> _factoryCancelAllOrdersViewModel;
        private readonly Func<WorkspaceNameViewModel> _factoryWorkspaceNameViewModel;
        private readonly IGridExporter _gridExporter;
        private readonly IGoogleAnalyticsFacade _googleAnalyticsFacade;
        private readonly IDiagnosticsService _diagnosticsService;
        private readonly ITerminalAccountCommands _accountCommands;
        private readonly IDiagnosticCommands _diagnosticCommands;
        private readonly ITerminalMessageVisitor _terminalMessageVisitor;
        private readonly IIndicatorInfoProvider _indicatorInfoProvider;
        private readonly ITradingSystemInfoProvider _tradingSystemInfoProvider;
        private readonly IPerformanceService _performanceService;
        private readonly ICommandLineService _commandLineService;
        private readonly IClientPreferenceSettings _clientPreferenceSettings;
        private readonly ITradingApiService _tradingApiService;
        private readonly IWatchlistService _watchlistService;
        private readonly IWatchlistFactory _watchlistFactory;
        private readonly ITradingHistoryService _tradingHistoryService;
        /// <summary>
        /// Forwarded to TradingSystemAlertsActivityListViewModel, which receives this typed factory
        /// instead of the container-resolved Func&lt;ActivityMessageViewModel&gt; that the other
        /// activity panels get.
        /// </summary>
        private readonly Func<TradingSystemAlertMessageViewModel> _factoryTradingSystemAlertMessageViewModel;
        private readonly IPriceSubscriptionService _priceSubscriptionService;
        /// <summary>
        /// Reusable chart views, read and filled only by CreateChart. The code here only adds to
        /// it, and only while it holds fewer than five views, so it never exceeds five entries even
        /// though more charts than that can exist at once.
        /// </summary>
        private readonly List<InstrumentChartView> _chartPool = new List<InstrumentChartView>();
        private readonly IPendingOrdersFactory _pendingOrdersFactory;
        private readonly IKpiSearchService _kpiSearchService;
        private readonly IKpiChartTicketService _kpiChartTicketService;
        private readonly ITradingCalculationsService _tradingCalculationsService;

        /// <summary>
        /// The container, logger, event aggregator and localization registry also go to the base
        /// constructor; the logger, event aggregator and localization registry are kept in fields
        /// here as well because the creation methods pass them to view models directly.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public ViewFactory(
            IContainer container,
            ILogger logger,
            IPriceProvider priceProvider,
            IDataFormatter dataFormatter,
            IEventAggregator eventAggregator,
            ITraderLocalizationRegistry localizationRegistry,
            IPortfolioService portfolioService,
            ITraderInteractionService interactionService,
            IPropertyRegistry propertyRegistry,
            ITradingAdvisorService tradingAdvisorService,
            IMarketsService marketsService,
            ISessionManager sessionManager,
            INewsService newsService,
            ITradingService tradingService,
            IAlertService alertService,
            IAlertCommands alertCommands,
            IMessageService messageService,
            IListItemFactory listItemFactory,
            IUrlService urlService,
            IDataSeriesService dataSeriesService,
            IChartWindowHistoryService chartWindowHistoryService,
            ITerminalWorkspaceService terminalWorkspaceService,
            IFileSystem fileSystem,
            IStorageService storageService,
            IDispatcher dispatcher,
            IChartTemplateService chartTemplateService,
            IBrandedApplication application,
            IPrintingService printingService,
            ITerminalSettingsService settingsService,
            IGridSettingService gridSettingService,
            IPathBuilder pathBuilder,
            ITradingSystemCategorizer tradingSystemCategorizer,
            IRegionManager regionManager,
            IIndicatorCategorizer indicatorCategorizer,
            IThemeRegistry themeRegistry,
            ISoundService soundService,
            ILocalizationService localizationService,
            Func<G2TradingAccountSelector> getG2TradingAccountSelector,
            Func<TradingAccountSelectorBase> getTradingAccountSelectorBase,
            ITimeService timeService,
            IAccountMarginService accountMarginService,
            IObjectFactory openPositionListFactory,
            IInstrumentCommands instrumentCommands,
            IViewCommands viewCommands,
            ITerminalDockingService terminalDockingService,
            IInstrumentService instrumentService,
            IServerRegistry serverRegistry,
            ILoginFlowManager loginFlowManager,
            IApplicationLifetimeManager applicationLifetimeManager,
            Func<CloseAllPositionsViewModel> factoryCloseAllPositionsViewModel,
            Func<CancelAllOrdersViewModel> factoryCancelAllOrdersViewModel,
            Func<WorkspaceNameViewModel> factoryWorkspaceNameViewModel,
            IGridExporter gridExporter,
            IGoogleAnalyticsFacade googleAnalyticsFacade,
            IDiagnosticsService diagnosticsService,
            IDiagnosticCommands diagnosticCommands,
            ITerminalMessageVisitor terminalMessageVisitor,
            IIndicatorInfoProvider indicatorInfoProvider,
            ITradingSystemInfoProvider tradingSystemInfoProvider,
            IPerformanceService performanceService,
            ICommandLineService commandLineService,
            IClientPreferenceSettings clientPreferenceSettings,
            ITradingApiService tradingApiService,
            Func<TradingSystemAlertMessageViewModel> factoryTradingSystemAlertMessageViewModel,
            ITerminalAccountCommands terminalAccountCommands,
            ITradingHistoryService tradingHistoryService,
            IWatchlistService watchlistService,
            IWatchlistFactory watchlistFactory,
            ISession session,
            IPriceSubscriptionService priceSubscriptionService,
            ITradingCalculationsService tradingCalculationsService,
            IPendingOrdersFactory pendingOrdersFactory,
            IKpiSearchService kpiSearchService,
            IKpiChartTicketService kpiChartTicketService) 
            : base(container, logger, eventAggregator, localizationRegistry)
        {            
            // The order of these assignments among themselves does not matter; what matters is
            // that all of them precede the Register calls below, since the registered methods read
            // these fields when they run.
            _watchlistService = watchlistService;
            _watchlistFactory = watchlistFactory;
            _session = session;
            _priceSubscriptionService = priceSubscriptionService;
            _tradingCalculationsService = tradingCalculationsService;
            _logger = logger;
            _priceProvider = priceProvider;
            _dataFormatter = dataFormatter;
            _eventAggregator = eventAggregator;
            _localizationRegistry = localizationRegistry;
            _portfolioService = portfolioService;
            _interactionService = interactionService;
            _propertyRegistry = propertyRegistry;
            _tradingAdvisorService = tradingAdvisorService;
            _marketsService = marketsService;
            _sessionManager = sessionManager;            
            _newsService = newsService;
            _tradingService = tradingService;
            _alertService = alertService;
            _alertCommands = alertCommands;
            _messageService = messageService;
            _listItemFactory = listItemFactory;
            _urlService = urlService;
            _dataSeriesService = dataSeriesService;
            _chartWindowHistoryService = chartWindowHistoryService;
            _terminalWorkspaceService = terminalWorkspaceService;
            _fileSystem = fileSystem;
            _storageService = storageService;
            _dispatcher = dispatcher;
            _chartTemplateService = chartTemplateService;
            _application = application;
            _printingService = printingService;
            _settingsService = settingsService;
            _gridSettingService = gridSettingService;
            _pathBuilder = pathBuilder;
            _tradingSystemCategorizer = tradingSystemCategorizer;
            _regionManager = regionManager;
            _indicatorCategorizer = indicatorCategorizer;
            _themeRegistry = themeRegistry;
            _soundService = soundService;
            _localizationService = localizationService;
            _getG2TradingAccountSelector = getG2TradingAccountSelector;
            _getTradingAccountSelectorBase = getTradingAccountSelectorBase;
            _timeService = timeService;
            _accountMarginService = accountMarginService;
            _openPositionListFactory = openPositionListFactory;
            _instrumentCommands = instrumentCommands;
            _viewCommands = viewCommands;

            _terminalDockingService = terminalDockingService;
            _instrumentService = instrumentService;
            _serverRegistry = serverRegistry;
            _loginFlowManager = loginFlowManager;
            _applicationLifetimeManager = applicationLifetimeManager;
            _factoryCloseAllPositionsViewModel = factoryCloseAllPositionsViewModel;
            _factoryCancelAllOrdersViewModel = factoryCancelAllOrdersViewModel;
            _factoryWorkspaceNameViewModel = factoryWorkspaceNameViewModel;
            _gridExporter = gridExporter;
            _googleAnalyticsFacade = googleAnalyticsFacade;

            _diagnosticsService = diagnosticsService;
            _diagnosticCommands = diagnosticCommands;
            _terminalMessageVisitor = terminalMessageVisitor;
            _indicatorInfoProvider = indicatorInfoProvider;
            _tradingSystemInfoProvider = tradingSystemInfoProvider;

            _performanceService = performanceService;
            _commandLineService = commandLineService;
            _clientPreferenceSettings = clientPreferenceSettings;

			_tradingApiService = tradingApiService;
            _factoryTradingSystemAlertMessageViewModel = factoryTradingSystemAlertMessageViewModel;
            _tradingHistoryService = tradingHistoryService;
            _accountCommands = terminalAccountCommands;
            _pendingOrdersFactory = pendingOrdersFactory;
            _kpiSearchService = kpiSearchService;
            _kpiChartTicketService = kpiChartTicketService;
            // Each call pairs a view key with a method group. C# converts each method into a
            // delegate, so no view or view model is built at this point. The chart is the one
            // entry registered under a CommonViews key rather than a TerminalViews key.
            Register(TerminalViews.AccountDetails, CreateAccountDetailsView);
            Register(TerminalViews.AdvisorAccountDetails, CreateAdvisorAccountDetailsView);
            Register(TerminalViews.TradingSystemAlertsActivity, CreateTradingSystemAlertsActivityListView);
            Register(TerminalViews.Watchlist, CreateWatchlistView);            
            Register(TerminalViews.News, CreateNewsListView);
            Register(TerminalViews.PendingOrders, CreatePendingOrdersListView);
            Register(TerminalViews.AlertList, CreateAlertListView);
            Register(TerminalViews.ClosedOrders, CreateOrderHistoryListView);            
            Register(TerminalViews.AlertsActivity, CreateAlertActivityListView);            
            Register(TerminalViews.OpenPositions, CreateOpenPositionsListView);
            Register(TerminalViews.ClosedPositions, CreateClosedPositions);
            Register(TerminalViews.SearchForMarket, CreateSearchForMarket);
            Register(CommonViews.Chart, CreateChart);
            Register(TerminalViews.TradingActivity, CreateTradingActivity);
            Register(TerminalViews.ManageWorkspaceList, CreateManageWorkspaceList);
            Register(TerminalViews.MarketSubscription, CreateMarketSubscription);
            Register(TerminalViews.ProfileManager, CreateProfileManager);
            Register(TerminalViews.PriceReport, CreatePriceReport);
            Register(TerminalViews.PerformanceCounters, CreatePerformanceCounters);
        }

        /// <summary>
        /// Wraps a panel's view model together with its localization title key and initial width
        /// and height. The sizes default to 700 by 500; every caller here passes them explicitly
        /// anyway, most of them with those same values.
        /// </summary>
        private ContentDockableViewModel CreateDockableModel(IViewModelBase model, string titleKey, double width = 700d, double height = 500d)
        {
            return new ContentDockableViewModel(model, _localizationRegistry, _eventAggregator, titleKey, width, height);
        }

        /// <summary>
        /// Price report panel. The grid columns come from the PriceReport property set under the
        /// name "PriceReportViewModel". The grid exporter and trading API service go to the view
        /// model, and the panel opens at 700 by 500 under the reports menu title key.
        /// </summary>
        private Control CreatePriceReport()
        {
            var propertyModel = new GridModel("PriceReportViewModel", _propertyRegistry.Properties.PriceReport);
            var viewModel = new PriceReportViewModel(_localizationRegistry, _session, _marketsService,
                _dataFormatter, _logger, _eventAggregator, _gridExporter, _tradingApiService, propertyModel);
            var view = new PriceReportView(CreateDockableModel(viewModel, "MainMenu_Reports_PriceReport", 700, 500));
            return view;
        }

        /// <summary>
        /// Profile manager, with no GridModel. It opens at 540 by 470 and builds
        /// ContentDockableViewModel directly rather than through CreateDockableModel, which would
        /// construct the same object from these arguments.
        /// </summary>
        private Control CreateProfileManager()
        {
            var viewModel = new ProfileManagerViewModel(_interactionService, _session, _localizationRegistry, _tradingAdvisorService, _eventAggregator);
            var dockableModel = new ContentDockableViewModel(viewModel, _localizationRegistry, _eventAggregator, "ProfileManager_Title", 540d, 470d);
            var view = new ProfileManagerView(dockableModel);
            return view;
        }

        /// <summary>
        /// Uses CreateDockableViewModel rather than the local CreateDockableModel and passes only a
        /// title key, so the panel's initial size is whatever that method applies.
        /// </summary>
        private Control CreateMarketSubscription()
        {
            var viewModel = new MarketSubscriptionListViewModel(_localizationRegistry, _eventAggregator, _marketsService, _dispatcher, _priceSubscriptionService);
            var dockableModel = CreateDockableViewModel(viewModel, "MainMenu_MarketSubscriptions");
            var view = new MarketSubscriptionListView(dockableModel);
            return view;
        }

        /// <summary>
        /// Follows the same pattern as the market subscription panel: a list view model fed by the
        /// performance service, wrapped by CreateDockableViewModel with only a title key and no
        /// explicit size.
        /// </summary>
        private Control CreatePerformanceCounters()
        {
            PerformanceCountersListViewModel viewModel = new PerformanceCountersListViewModel(_localizationRegistry, _eventAggregator, _performanceService);
            var dockableModel = CreateDockableViewModel(viewModel, "MainMenu_PerformanceCounters");
            var view = new PerformanceCountersListView(dockableModel);
            return view;
        }

        /// <summary>
        /// The workspace manager view receives the view model directly, with no dockable wrapper,
        /// title key or size. The workspace-name factory is forwarded uncalled, and the file,
        /// storage and dispatcher services go to the view model.
        /// </summary>
        private Control CreateManageWorkspaceList()
        {
            var viewModel = new ManageWorkspacesViewModel(_interactionService, 
                _localizationRegistry, _terminalWorkspaceService, _eventAggregator, 
                _factoryWorkspaceNameViewModel, _fileSystem, _storageService, _dispatcher);
            ManageWorkspacesView view = new ManageWorkspacesView(viewModel);
            return view;
        }

        /// <summary>
        /// Trading activity list, with grid columns from the TradingActivity property set. A
        /// Func&lt;ActivityMessageViewModel&gt; is resolved from the container on every call
        /// instead of being held in a field. The alerts activity panel does the same, and both
        /// panels use ActivityListView, differing in view model and title key.
        /// </summary>
        private Control CreateTradingActivity()
        {
            GridModel propertyModel = new GridModel("TradingActivityListViewModel", _propertyRegistry.Properties.TradingActivity);
            var viewModel = new TradingActivityListViewModel(_eventAggregator, _terminalMessageVisitor, _messageService, _interactionService, _localizationRegistry, _fileSystem, propertyModel, Container.GetInstance<Func<ActivityMessageViewModel>>());
            var view = new ActivityListView(CreateDockableModel(viewModel, "TradingActivity_Title", 700d, 500d));
            return view;
        }

        /// <summary>
        /// Same class-coupling suppression as on the type, applied to the method that constructs
        /// the chart view model.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private Control CreateChart()
        {
            // Left unassigned here because the condition below may assign it inside the Find
            // comparison. Every path that skips the block has assigned it, and the block assigns
            // it otherwise, so the compiler accepts the later use.
            InstrumentChartView view;

            // A pooled view counts as free when its DataContext is null. With an empty pool, ||
            // short-circuits and Find is never called; otherwise Find returns the first free view,
            // or null if there is none. Example: a pool of three views whose contexts are all set
            // makes Find return null, so a new view is created and, because 3 < 5, added as the
            // fourth entry.
            if (_chartPool.Count == 0 || (view = _chartPool.Find(e => e.DataContext == null)) == null)
            {
                view = new InstrumentChartView();
                // With the cap, a view created while the pool already holds five is handed out but
                // never added, so only the first five chart views ever created can be reused by
                // later calls.
                if (_chartPool.Count < 5)
                    _chartPool.Add(view);
            }

            // A new view model is built on every call, even when a pooled view is reused. The
            // trading-system runner, indicator runner and both trading utility services are
            // resolved from the container for each chart, and each chart gets its own new
            // PrintingViewModel.
            var viewModel = new InstrumentChartViewModel(
                _alertService,
                _dataSeriesService,
                _marketsService,
                _portfolioService,
                _propertyRegistry,
                _dataFormatter,
                _session,
                _eventAggregator,
                _localizationRegistry,
                _interactionService,
                _priceProvider,
                _terminalDockingService,
                _chartWindowHistoryService,
                _listItemFactory,
                _logger,
                _tradingService,
                _propertyRegistry,
                Container.GetInstance<ITradingSystemRunner>(),
                Container.GetInstance<IIndicatorRunner>(),
                _chartTemplateService,
                _instrumentService,
                _indicatorInfoProvider,
                _tradingSystemInfoProvider,
                new PrintingViewModel(_printingService, _interactionService, _localizationRegistry),
                _alertCommands,
                _indicatorCategorizer,
                _performanceService,
                _watchlistService,
                _tradingApiService,
                Container.GetInstance<ITradingInfoUtilityService>(),
                Container.GetInstance<ITradingUtilityService>());

            // Init receives the new view model and a bootstrapper built from the session manager,
            // session and markets service. It runs on reused views as well as new ones.
            view.Init(viewModel, new TerminalChartBootstrapper(_sessionManager, _session, _marketsService));
            return view;
        }

        /// <summary>
        /// The search panel's view model draws on the instrument and view commands, portfolio,
        /// analytics and KPI search services. Besides its dockable model, the view also receives
        /// the event aggregator directly, as the watchlist view does.
        /// </summary>
        private Control CreateSearchForMarket()
        {
            var viewModel = new SearchForMarketViewModel(_marketsService, _propertyRegistry,
                _dataFormatter, _interactionService, _localizationRegistry, _session, _eventAggregator,
                _instrumentCommands, _portfolioService, _viewCommands, _tradingApiService, _instrumentService, _googleAnalyticsFacade, _kpiSearchService);
            var view = new SearchForMarketView(
                new ContentDockableViewModel(viewModel, _localizationRegistry, _eventAggregator, "SearchForMarket_Title", 700d, 500d), _eventAggregator);
            return view;
        }

        /// <summary>
        /// Closed positions panel, with no GridModel built here. Its view model receives the whole
        /// property registry together with the trading history and trading calculations services,
        /// and the panel opens at 700 by 500.
        /// </summary>
        private Control CreateClosedPositions()
        {
            var viewModel = new TradeHistoryListViewModel(_eventAggregator, _localizationRegistry, _session, 
                _dataFormatter, _interactionService, _urlService, _tradingAdvisorService,
                _tradingHistoryService, _propertyRegistry, _tradingCalculationsService);
            var view = new TradeHistoryListView(CreateDockableModel(viewModel, "ClosedPositions_Title", 700d, 500d));
            return view;
        }

        /// <summary>
        /// Alert activity list, with grid columns from the AlertsActivity property set. Unlike the
        /// trading activity panel, it also passes the property registry itself, and the resolved
        /// message factory comes before the grid model in the argument order.
        /// </summary>
        private Control CreateAlertActivityListView()
        {
            var propertyModel = new GridModel("AlertActivityListViewModel",
                _propertyRegistry.Properties.AlertsActivity);
            var viewModel = new AlertActivityListViewModel(_propertyRegistry, _eventAggregator, _terminalMessageVisitor, _messageService, _interactionService, _localizationRegistry, _fileSystem, 
                Container.GetInstance<Func<ActivityMessageViewModel>>(), propertyModel);
            var view = new ActivityListView(CreateDockableModel(viewModel, "AlertsActivity_Title", 700d, 500d));
            return view;
        }

        /// <summary>
        /// Order history opens wider than the other lists, at 800 by 500. Its grid name string is
        /// "ClosedOrderListViewModel", paired with the ClosedOrders property set, and it is built
        /// inline without a separate view model variable.
        /// </summary>
        private Control CreateOrderHistoryListView()
        {
            var propertyModel = new GridModel("ClosedOrderListViewModel",
                _propertyRegistry.Properties.ClosedOrders);            
            var view = new OrderHistoryListView(
                new ContentDockableViewModel(new OrderHistoryListViewModel(_marketsService, _eventAggregator,
                    _localizationRegistry, _session, _tradingApiService, 
                    _dataFormatter, propertyModel),
                    _localizationRegistry, _eventAggregator, "ClosedOrders_Title", 800, 500));
            return view;
        }

        /// <summary>
        /// Price alert list, with grid columns from the PriceAlerts property set. The alert
        /// service, alert commands and instrument service go straight to the view model.
        /// </summary>
        private Control CreateAlertListView()
        {
            var propertyModel = new GridModel("AlertListViewModel",
                _propertyRegistry.Properties.PriceAlerts);
            var viewModel = new AlertListViewModel(_alertService, _eventAggregator, _alertCommands, _localizationRegistry, _dataFormatter, _instrumentService, propertyModel);
            var view = new AlertListView(CreateDockableModel(viewModel, "AlertList_Title", 700d, 500d));
            return view;
        }

        /// <summary>
        /// Pending orders list, with no GridModel here. The local variable named viewModel holds
        /// the PendingOrdersListView that is returned. The cancel-all factory and the pending
        /// orders factory are forwarded uncalled.
        /// </summary>
        private Control CreatePendingOrdersListView()
        {
            var viewModel = new PendingOrdersListView(
                new ContentDockableViewModel(new PendingOrdersListViewModel(_localizationRegistry, _eventAggregator, 
                        _session, _interactionService,
                    _factoryCancelAllOrdersViewModel, _portfolioService,
                    _propertyRegistry, _alertCommands, _pendingOrdersFactory, _application, _marketsService), 
                    _localizationRegistry, _eventAggregator, "PendingOrders_Title", 700d, 500d));
            return viewModel;
        }
        
        /// <summary>
        /// News list, with grid columns from the NewsProperties property set. Its view model
        /// receives the news, markets and time services, and the panel opens at 700 by 500 under
        /// the "Text_News" key.
        /// </summary>
        private Control CreateNewsListView()
        {
            GridModel propertyModel = new GridModel("NewsListViewModel", _propertyRegistry.Properties.NewsProperties);
            var view = new NewsListView(new ContentDockableViewModel(new NewsListViewModel(
                    _localizationRegistry, _newsService, _eventAggregator, _interactionService, _marketsService,
                    _timeService, _session, propertyModel),
                    _localizationRegistry, _eventAggregator, "Text_News", 700d, 500d));
            return view;
        }

        /// <summary>
        /// Uses the three-argument ContentDockableViewModel constructor, so no title key or size is
        /// supplied here. The view takes the event aggregator as well, and the view model receives
        /// the docking, workspace, watchlist and watchlist factory services.
        /// </summary>
        private Control CreateWatchlistView()
        {
            var view = new WatchlistView(
                new ContentDockableViewModel(new WatchlistViewModel(_marketsService,
                    _propertyRegistry, _terminalDockingService, _interactionService,
                    _localizationRegistry, _session, _eventAggregator, _instrumentCommands,
                    _instrumentService, _viewCommands, _watchlistService, _watchlistFactory, _terminalWorkspaceService, _application),
                    _localizationRegistry, _eventAggregator), _eventAggregator);
            return view;
        }

        /// <summary>
        /// Trading-system alert activity list, with grid columns from the
        /// TradingSystemAlertsActivities property set. It has its own view type rather than
        /// ActivityListView, and it passes the injected message view model factory.
        /// </summary>
        private Control CreateTradingSystemAlertsActivityListView()
        {
            GridModel propertyModel = new GridModel("TradingSystemAlertsActivityListViewModel",
                _propertyRegistry.Properties.TradingSystemAlertsActivities);
            var viewModel = new TradingSystemAlertsActivityListViewModel(_propertyRegistry, _localizationRegistry, _eventAggregator, _messageService, _terminalMessageVisitor, _interactionService, _fileSystem,
                propertyModel, _factoryTradingSystemAlertMessageViewModel);
            var view = new TradingSystemAlertsActivityListView(CreateDockableModel(viewModel, "TradingSystemAlertsActivity_Title", 700d, 500d));
            return view;
        }

        /// <summary>
        /// Open positions list, with no GridModel built here. The object factory and client
        /// preference settings are passed only to this panel, and it opens at 700 by 500.
        /// </summary>
        private Control CreateOpenPositionsListView()
        {
            var view = new OpenPositionsListView(
                new ContentDockableViewModel(new OpenPositionsListViewModel(_tradingService, _eventAggregator,
                    _localizationRegistry, _portfolioService, _propertyRegistry,
                    _marketsService, _session, _openPositionListFactory, _alertCommands, 
                    _clientPreferenceSettings, _interactionService, _application), 
                    _localizationRegistry, _eventAggregator, "OpenPositions_Title", 700d, 500d));
            return view;
        }

        /// <summary>
        /// Advisor account details opens at 500 by 250. It shares the "AccountInfo_Title" key with
        /// the plain account details panel, so both panels resolve their titles from the same
        /// localization entry.
        /// </summary>
        private Control CreateAdvisorAccountDetailsView()
        {
            var propertyModel = new GridModel("AdvisorAccountDetailsViewModel",
                _propertyRegistry.Properties.AdvisorAccountDetails);
            var viewModel = new AdvisorAccountDetailsViewModel(_eventAggregator,
                _localizationRegistry, _tradingAdvisorService, 
                _dataFormatter, _terminalDockingService, propertyModel);
            var dockableModel = new ContentDockableViewModel(viewModel,
                _localizationRegistry, _eventAggregator, "AccountInfo_Title", 500d, 250d);
            var view = new AdvisorAccountDetailsView(dockableModel);
            return view;
        }

        /// <summary>
        /// Account details is wrapped through CreateDockableViewModel with an explicit 250 by 250
        /// size. Its view model receives both bulk-action dialog factories along with the price
        /// provider and margin service.
        /// </summary>
        private Control CreateAccountDetailsView()
        {
            var viewModel = new AccountDetailsViewModel(_priceProvider, _dataFormatter, _eventAggregator, _localizationRegistry, _portfolioService, _interactionService, _propertyRegistry, 
                _accountMarginService, 
                _factoryCloseAllPositionsViewModel, _factoryCancelAllOrdersViewModel);
            var view = new AccountDetailsView(CreateDockableViewModel(viewModel, "AccountInfo_Title", 250d, 250d));
            return view;
        }

        /// <summary>
        /// The public Get methods are not registered under view keys. Each call builds a new view
        /// and view model, and nothing is cached, so two calls return two separate instances.
        /// </summary>
        public AccountBarView GetAccountBarView()
        {
            return new AccountBarView(new AccountBarViewModel(_dataFormatter, _eventAggregator, _portfolioService, _interactionService, _tradingService, _session));
        }

        /// <summary>
        /// Status bar, built fresh on each call from the session, server registry, sound service
        /// and localization registry.
        /// </summary>
        public StatusBarView GetStatusBarView()
        {
            return new StatusBarView(new StatusBarViewModel(_dataFormatter, _session, _application,
                    _serverRegistry, _eventAggregator, _soundService, _localizationRegistry)); 
        }

        /// <summary>
        /// Same class-coupling suppression, applied to the method that wires the main menu's long
        /// dependency list.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public MainMenuView GetMainMenuView()
        {
            return new MainMenuView(new MainMenuViewModel(_urlService, _applicationLifetimeManager,
                _propertyRegistry, _terminalWorkspaceService, _session,
                _themeRegistry, _localizationRegistry, _settingsService, 
                _eventAggregator, _interactionService, _terminalDockingService, 
                _chartWindowHistoryService, _pathBuilder, _localizationService, _printingService,
                _indicatorCategorizer, _tradingSystemCategorizer, _viewCommands, _logger,
                _application, _tradingAdvisorService,
                _accountCommands, _diagnosticsService, _diagnosticCommands,
                _commandLineService, 
                Container.GetInstance<DispatcherDiagnostics>(),
                _watchlistService,
                _kpiChartTicketService));
        }

        /// <summary>
        /// Toolbar, built fresh on each call. It shares the workspace, docking, watchlist and
        /// account command services with the main menu.
        /// </summary>
        public ToolBarView GetToolBarView()
        {
            return new ToolBarView(new ToolBarViewModel(_propertyRegistry,
                _terminalWorkspaceService, _interactionService,
                _session, _eventAggregator, _terminalDockingService,
                _localizationRegistry, _viewCommands, _application, _accountCommands, _tradingAdvisorService, _watchlistService, _urlService));
        }

        /// <summary>
        /// Taskbar icon, built fresh on each call. It uses the lifetime manager and server
        /// registry, as the main menu and status bar do.
        /// </summary>
        public TaskbarIconView GetTaskbarIconView()
        {
            return new TaskbarIconView(new TaskbarIconViewModel(_interactionService, _applicationLifetimeManager,
                _terminalDockingService, _serverRegistry, _session, 
                _localizationRegistry, _eventAggregator, _urlService, _application));
        }

        /// <summary>
        /// Overrides the base shell creation. GetMainMenuView is passed as a method group, so
        /// ShellViewModel decides when and how often to build a menu, and each call produces a new
        /// MainMenuView. The shell view itself also receives the lifetime manager and the terminal
        /// and grid settings services.
        /// </summary>
        public override Control CreateShell()
        {
            var viewModel = new ShellViewModel(_eventAggregator, _localizationRegistry, _session, _serverRegistry,
                _regionManager,
                GetMainMenuView, _application, _accountCommands, _getG2TradingAccountSelector, _getTradingAccountSelectorBase, _loginFlowManager, _performanceService, _timeService);
            return new ShellView(viewModel, _applicationLifetimeManager, _settingsService, _gridSettingService);
        }
    }
}
