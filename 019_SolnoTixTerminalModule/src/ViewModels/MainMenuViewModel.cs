/*
 * Backs the terminal's main menu and ribbon. It builds the commands bound to menu entries and
 * keeps the menu collections in step with Prism events from the rest of the terminal: open views,
 * chart history, workspaces, quick lists and research links. It also persists the ribbon layout
 * through the settings service. Most menu actions forward to the docking, interaction, URL or
 * settings services, or to the active chart's view model. Login-dependent collections are filled
 * in the constructor only when the session is already logged in, and later login and logout
 * transitions rebuild them. Subscriptions made in the constructor are released in OnClose.
 */
namespace SolnoTix.TerminalModule.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;
    using IxneDor.Business.Storage;
    using IxneDor.Collections;
    using IxneDor.Core;
    using IxneDor.Localization;
    using IxneDor.Logging;
    using IxneDor.Monads;
    using GALVENO.Services.Localization;
    using IxneDor.Interfaces.Localization;
    using GALVENO.Services.Storage;
    using GALVENO.UI.Commands;
    using GALVENO.UI.Core;
    using GALVENO.UI.Events;
    using GALVENO.UI.Interfaces;
    using GALVENO.UI.Themes;
    using GALVENO.UI.ViewModels.Dialogs;
    using GALVENO.UI.Workspaces;
    using SolnoTix.Algo.Core.Interfaces;
    using SolnoTix.Charts.ContextMenus;
    using SolnoTix.Charts.Services.ChartHistory;
    using SolnoTix.Charts.Services.Indicators.Implementations;
    using SolnoTix.Charts.Services.Indicators.Interfaces;
    using SolnoTix.Services;
    using SolnoTix.Services.Analytics;
    using SolnoTix.Services.Events;
    using SolnoTix.Services.Info;
    using SolnoTix.Services.Interfaces;
    using SolnoTix.Services.Localization;
    using SolnoTix.Services.Markets;
    using SolnoTix.Services.Origins;
    using SolnoTix.Services.Performance;
    using SolnoTix.Services.SessionManagement;
    using SolnoTix.Services.Settings;
    using SolnoTix.Services.TradingAdvisor;
    using SolnoTix.TerminalModule.Business.Analytics;
    using SolnoTix.TerminalModule.Business.Commands;
    using SolnoTix.TerminalModule.Business.Events;
    using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode;
    using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics;
    using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
    using SolnoTix.TerminalModule.Business.Storage.Settings;
    using SolnoTix.TerminalModule.Business.Workspaces;
    using SolnoTix.TerminalModule.Controls;
    using SolnoTix.TerminalModule.Services.CommandLine;
    using SolnoTix.TerminalModule.ViewModels.Dialogs;
    using SolnoTix.TerminalModule.ViewModels.Helpers;
    using SolnoTix.TerminalModule.ViewModels.InstrumentChart;
    using SolnoTix.TerminalModule.Views;
    using SolnoTix.TerminalModule.Views.Dialogs;
    using SolnoTix.TerminalModule.Views.Docking;
    using SolnoTix.UI.Business.Printing;
    using Prism.Events;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Services passed to the base constructor are reached here through base properties such as
    /// Session, DockingService, InteractionService, ViewCommands, UrlService and EventAggregator.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class MainMenuViewModel : ToolBarViewModel
    {
        /// <summary>
        /// Keys handed to localization, confirmation and info-box calls. EconomicCalendarIconKey is
        /// instead compared with UrlInfo.Icon in GetImageUrl.
        /// </summary>
        private const string EconomicCalendarIconKey = "EconomicCalendar";
        private const string ConfigureQuickListKey = "Menu_ConfigureQuickList";
        private const string CloseWindowsConfirmKey = "Windows_ConfirmClose";
        private const string WorkspaceSavedAsKey = "MainMenu_View_Workspaces_WorkspaceSavedAs";
        private const string SwitchWorkspaceWithTradingSystemKey = "MainMenu_SwitchWorkspaceWithTradingSystem";
        private const string WorkspaceNameIsToLong = "MainMenu_View_Workspaces_WorkspaceNameIsToLong";

        /// <summary>
        /// Compared case-insensitively with each research item's URL in GetImageUrl to choose its
        /// icon.
        /// </summary>
        private const string MarketAnalysisUrl = "http://www.broker.example/market-analysis/";
        /// <summary>
        /// Both values are returned by GetImageUrl and stored as MenuItemInfo.ImageUrl.
        /// GetResearchMenuItems also uses the first as the economic calendar image.
        /// </summary>
        private const string EconomicCalendarImageUrl = "IconEconomicCalendar";
        private const string MarketAnalysisImageUrl = "IconMarketAnalysis";

        private const string EconomicCalendarHeaderKey = "MainMenu_ResearchAndIdeas_EconomicCalendar";
        private const string TechnicalAnalysisHeaderKey = "MainMenu_ResearchAndIdeas_TechnicalAnalysis";
        private const string FundamentalResearchHeaderKey = "MainMenu_ResearchAndIdeas_FundamentalResearch";
        /// <summary>
        /// Tags passed to CreateResearchMenuItemsGroup and matched in GetAnalytics to pick which
        /// analytics object wraps each item's command.
        /// </summary>
        private const string recogniaAnalyticType = "Recognia";
        private const string autochartistAnalyticType = "Autochartist";

        /// <summary>
        /// These commands are used only inside quick-list menu items and forward to the active
        /// chart. They must be assigned before the quick lists are first built, because every built
        /// item captures the field's current value.
        /// </summary>
        private readonly IDelegateCommand<IIndicatorAdapter> _addSelectedIndicatorCommand;
        private readonly IDelegateCommand _indicatorQuickListConfigureCommand;
        private readonly IDelegateCommand<ITradingSystemAdapter> _addSelectedTsCommand;
        private readonly IDelegateCommand _tsQuickListConfigureCommand;

        private readonly ITradingSystemCategorizer _tradingSystemRepository;
        private readonly IIndicatorCategorizer _indicatorRepository;
        private readonly ILocalizationService _localizationService;
        private readonly ITerminalSettingsService _settingsService;
        private readonly IChartWindowHistoryService _chartWindowHistoryService;
        private readonly IThemeRegistry _themeRegistry;
        private readonly IPathBuilder _pathBuilder;
        private readonly ILogger _logger;
        private readonly IDiagnosticsService _diagnosticsService;
        private readonly ICommandLineService _commandLineService;
        private readonly DispatcherDiagnostics _dispatcherDiagnostics;
        private readonly IKpiChartTicketService _kpiChartTicketService;

        /// <summary>
        /// Static, so shared by all instances. It holds the ribbon tab that was active when the
        /// language changed, until the next RibbonView assignment restores it and clears it.
        /// </summary>
        private static string _lastRibbonTab;

        /// <summary>
        /// Fixed, non-localized captions for the dispatcher-tracking toggle.
        /// </summary>
        private const string TrackDispatcherOperations = "Track Dispatcher Operation";
        private const string StopTrackingDispatcherOperations = "Stop Tracking Dispatcher Operation";

        private IViewInfo _activeView;

        /// <summary>
        /// The caption flips with the tracking state, and OnTrackDispatcherCommand raises its
        /// change notification after each toggle.
        /// </summary>
        public string DispatcherDiagnosticCommandName => _dispatcherDiagnostics.IsActive ? StopTrackingDispatcherOperations : TrackDispatcherOperations;

        /// <summary>
        /// Read straight from the workspace service and not stored here, so restore and save-as
        /// raise its notification explicitly.
        /// </summary>
        public string CurrentWorkspaceName { get { return WorkspaceService.CurrentWorkspaceName; } }

        public ObservableCollection<MenuItemInfo> TradingSystemQuickList { get; }

        public ObservableCollection<MenuItemInfo> IndicatorQuickList { get; }

        public bool IsNewsVisible
        {
            // Like the other server-setting flags, this is false while ServerSettings is null.
            // UpdateServerSettingsAwareCommands re-notifies all of them together.
            get { return Session.ServerSettings != null && Session.ServerSettings.AllowNewsPanel; }
        }

        public bool IsAlertsVisible
        {
            get { return Session.ServerSettings != null && Session.ServerSettings.ShowPriceAlerts; }
        }

        public bool IsHelpVisible
        {
            // Visible only when the help URL is non-empty. HelpCommand's CanExecute reads this
            // flag, so both are refreshed on login and logout.
            get { return !string.IsNullOrEmpty(UrlService.GetHelpUrl().Url); }
        }

        public bool IsFeedbackVisible
        {
            get
            {
                // A missing ServerSettings or Urls object yields null through the chain, which
                // counts as hidden.
                var feedbackUrl = Session.ServerSettings?.Urls?.FeedbackProcessUrl;
                return !string.IsNullOrEmpty(feedbackUrl);
            }
        }

        public LanguageInfo[] SupportedProviders { get { return _localizationService.Languages; } }

        public IEnumerable<Theme> SupportedThemes { get { return _themeRegistry.AllThemes; } }

        public ObservableCollection<ItemModel<ChartHistoryItem>> ChartHistoryItems { get; }

        /// <summary>
        /// Computed from the collection; UpdateChartHistoryCollection raises its notification after
        /// every rebuild.
        /// </summary>
        public bool IsChartWindowHistoryEnabled { get { return ChartHistoryItems.Count > 0; } }

        public ObservableCollection<ItemModel<string>> Views { get; }

        public bool ViewsAvailable
        {
            // Drives CloseAllWindowsCommand and ActivateViewCommand's CanExecute.
            // UpdateViewCollection re-notifies it and re-raises both commands.
            get { return Views.Count > 0; }
        }

        public IViewInfo ActiveView
        {
            get { return _activeView; }
            // Assigned only from OnActiveViewChanged, using the docking service's current view.
            private set { Set(ref _activeView, value, "ActiveView"); }
        }

        public ObservableCollectionEx<WorkspaceItemModel> Workspaces { get; }

        /// <summary>
        /// Three fixed ribbon group sizes, in the order Large, Medium, Collapsed.
        /// </summary>
        public GroupVariant[] Variants { get; }

        public bool IsBackTestVisible
        {
            get { return Session.ServerSettings != null && Session.ServerSettings.BackTestAllowed; }
        }

        public bool IsTradingAdvisorVisible
        {
            get { return Session.IsTradingAdvisorAccount; }
        }

        /// <summary>
        /// ResearchMenu is the concatenation of the four groups below, rebuilt together by
        /// FillResearch.
        /// </summary>
        public ObservableCollectionEx<MenuItemInfo> ResearchMenu { get; }
        public ObservableCollectionEx<MenuItemInfo> ResearchAndIdeasGroup { get; }
        public ObservableCollectionEx<MenuItemInfo> FaradayResearchGroup { get; }
        public ObservableCollectionEx<MenuItemInfo> RecogniaResearchGroup { get; }
        public ObservableCollectionEx<MenuItemInfo> AutochartistGroup { get; }

        private bool _isRibbonVisible;
        public bool IsRibbonVisible
        {
            get { return _isRibbonVisible; }
            // Changing either ribbon flag persists both flags through SaveMainMenuViewMode.
            set { Set(ref _isRibbonVisible, value, SaveMainMenuViewMode); }
        }

        private bool _isRibbonMinimized;
        public bool IsRibbonMinimized
        {
            get { return _isRibbonMinimized; }
            set { Set(ref _isRibbonMinimized, value, SaveMainMenuViewMode); }
        }

        public int RibbonContentHeight
        {
            get
            {
                // One specific culture id gets a content height of 90; every other culture gets
                // 80. The notification is raised in the constructor and on each language change.
                return LocalizationRegistry.CurrentProvider.CultureId == 161 ? 90 : 80;
            }
        }

        public string DiagnosticsModeValue
        {
            get
            {
                // The label is localized text, so it is re-notified on diagnostics state changes
                // and also on language changes.
                return _diagnosticsService.IsActive
                    ? GetString("DiagnosticsMode_Menu_Stop", false)
                    : GetString("DiagnosticsMode_Menu_Start", false);
            }
        }

        private IMenuRibbonView _ribbonView;
        public IMenuRibbonView RibbonView
        {
            get { return _ribbonView; }
            // Assigning a new view runs OnRibbonViewChanged, which restores a tab remembered
            // across a language change.
            set { Set(ref _ribbonView, value, OnRibbonViewChanged); }
        }

        #region Commands

        public IDelegateCommand ManageTemplatesCommand { get; }

        public IDelegateCommand HelpCommand { get; }

        public IDelegateCommand PrintSetupCommand { get; }

        public IDelegateCommand PageSetupCommand { get; }

        public IDelegateCommand<string> ChangeHandlerCommand { get; }

        public IDelegateCommand ExportEnvironmentCommand { get; }

        public IDelegateCommand ImportEnvironmentCommand { get; }

        public IDelegateCommand OpenDataFolderCommand { get; }

        public IDelegateCommand SaveAsWorkspaceCommand { get; }

        /// <summary>
        /// These commands pass through from ViewCommands. UpdateCommands re-raises
        /// CanExecuteChanged on this one and on AlertListCommand.
        /// </summary>
        public IDelegateCommand OpenTradingSystemAlertsCommand { get { return ViewCommands.OpenTradingSystemAlertsCommand; } }

        public IDelegateCommand<WorkspaceItemModel> SwitchWorkspaceCommand { get; }
        public ICommand ExitCommand { get; }

        public ICommand AboutCommand { get; }

        public ICommand ChangeLanguageCommand { get; }

        public ICommand ChangeThemeCommand { get; }

        public ICommand AlertsActivityCommand { get { return ViewCommands.AlertsActivityCommand; } }

        public ICommand TradingActivityCommand { get { return ViewCommands.TradingActivityCommand; } }

        public IDelegateCommand AlertListCommand { get { return ViewCommands.AlertListCommand; } }

        public IDelegateCommand CloneChartCommand { get; }

        public IDelegateCommand<ChartHistoryItem> OpenHistoryChartCommand { get; }

        public IDelegateCommand CloseAllWindowsCommand { get; }

        public IDelegateCommand<ItemModel<string>> ActivateViewCommand { get; }
       
        public IDelegateCommand TestCommand { get; }

        public IDelegateCommand ShowPaletteCommand { get; }

        public IDelegateCommand<UrlInfo> OpenUrlCommand { get; }

        public IDelegateCommand ClassicViewLayoutCommand { get; }

        public IDelegateCommand RibbonTabsViewLayoutCommand { get; }

        public IDelegateCommand RibbonTabsAndCommandsLayoutCommand { get; }

        public IDelegateCommand DiagnosticsModeCommand { get; }

        public IDiagnosticCommands DiagnosticCommands { get; }

        public DelegateCommandEx GcCollectCommand { get; }

        public IDelegateCommand GenerateFakePricesCommand { get; }

        public DelegateCommandEx TrackDispatcherOperationsCommand { get; }

        /// <summary>
        /// Assigned only when IsDebugMode is true, at the end of the constructor; otherwise they
        /// stay null.
        /// </summary>
        public ICommand UnhandledExceptionWindowCommand { get; }

        public ICommand TestUrlCommand { get; }

        #endregion

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public MainMenuViewModel(
            IUrlService urlService,
            IApplicationLifetimeManager lifetimeManager,
            IPropertyRegistry propertyRegistry,
            ITerminalWorkspaceService workspaceService,
            ISession session,
            IThemeRegistry themeRegistry,
            ILocalizationRegistry localizationRegistry,
            ITerminalSettingsService settingsService,
            IEventAggregator eventAggregator,
            IInteractionService interactionService,
            ITerminalDockingService dockingService,
            IChartWindowHistoryService chartWindowHistoryService,
            IPathBuilder pathBuilder,
            ILocalizationService localizationService,
            IPrintingService printingService,
            IIndicatorCategorizer indicatorRepository,
            ITradingSystemCategorizer tradingSystemRepository,
            IViewCommands viewCommands,
            ILogger logger,
            IBrandedApplication application,
            ITradingAdvisorService tradingAdvisorService,
            ITerminalAccountCommands accountCommands,
            IDiagnosticsService diagnosticsService,
            IDiagnosticCommands diagnosticCommands,
            ICommandLineService commandLineService,
            DispatcherDiagnostics dispatcherDiagnostics,
            IWatchlistService watchlistService,
            IKpiChartTicketService kpiChartTicketService)
            : base(
                propertyRegistry,
                workspaceService,
                interactionService,
                session,
                eventAggregator,
                dockingService,
                localizationRegistry,
                viewCommands,
                application,
                accountCommands,
                tradingAdvisorService,
                watchlistService,
                urlService)
        {
            Variants = new[]
            {
                new GroupVariant { Variant = RibbonGroupVariant.Large },
                new GroupVariant { Variant = RibbonGroupVariant.Medium },
                new GroupVariant { Variant = RibbonGroupVariant.Collapsed }
            };

            // The collections are created before the event subscriptions and the initial fills
            // that write to them.
            Views = new ObservableCollection<ItemModel<string>>();
            ChartHistoryItems = new ObservableCollection<ItemModel<ChartHistoryItem>>();
            Workspaces = new ObservableCollectionEx<WorkspaceItemModel>();

            _themeRegistry = themeRegistry;
            _settingsService = settingsService;
            _chartWindowHistoryService = chartWindowHistoryService;
            _pathBuilder = pathBuilder;
            _localizationService = localizationService;
            _indicatorRepository = indicatorRepository;
            _tradingSystemRepository = tradingSystemRepository;
            _logger = logger;
            _diagnosticsService = diagnosticsService;
            _commandLineService = commandLineService;
            _dispatcherDiagnostics = dispatcherDiagnostics;
            _kpiChartTicketService = kpiChartTicketService;

            // CanExecute reads IsHelpVisible, so it must be re-raised whenever that flag may
            // change, as OnSessionStatusChanged does.
            HelpCommand = new DelegateCommandEx(OnHelpCommand, () => IsHelpVisible);
            ExitCommand = new DelegateCommandEx(() => lifetimeManager.Shutdown());
            AboutCommand = new DelegateCommandEx(() => InteractionService.ShowAboutDialog());
            ChangeLanguageCommand = new DelegateCommandEx<LanguageInfo>(OnChangeLanguageCommand);
            ChangeThemeCommand = new DelegateCommandEx<Theme>(OnChangeThemeCommand);
            CloseAllWindowsCommand = new DelegateCommandEx(OnCloseAllWindowsExecute, CanCloseAllWindowsCommand);

            OpenHistoryChartCommand = new DelegateCommandEx<ChartHistoryItem>(OnOpenHistoryChartExecute);

            ManageTemplatesCommand = new DelegateCommandEx(OnManageTemplatesExecuted);
            PrintSetupCommand = new DelegateCommandEx(printingService.ShowPrintSetupDialog);
            PageSetupCommand = new DelegateCommandEx(printingService.ShowPageSetupDialog);

            // Chart-dependent commands are disabled while IsChartActive is false.
            // CloneChartCommand is re-raised on each active view change.
            CloneChartCommand = new DelegateCommandEx(OnCloneActiveChart, () => IsChartActive);
            ChangeHandlerCommand = new DelegateCommandEx<string>(OnChangeHandlerCommand, s => IsChartActive);
            ActivateViewCommand = new DelegateCommandEx<ItemModel<string>>(OnActivateViewCommand, p => ViewsAvailable);
            TestCommand = new DelegateCommandEx(OnTestCommand);

            ShowPaletteCommand = new DelegateCommandEx(OnShowPaleteCommand);

            // Analytics objects are attached through WithAnalytics. OpenUrlCommand gets two of
            // them, given by type rather than as instances.
            SaveAsWorkspaceCommand = new DelegateCommandEx(OnSaveAsWorkspaceExecuted).WithAnalytics(new DesktopWorkspacesAnalytics("Save As"));
            SwitchWorkspaceCommand = new DelegateCommandEx<WorkspaceItemModel>(OnSwitchWorkspaceExecuted).WithAnalytics(new DesktopWorkspacesAnalytics("Switch Desktop"));

            ImportEnvironmentCommand = new DelegateCommandEx(OnImportEnvironmentExecuted);
            ExportEnvironmentCommand = new DelegateCommandEx(OnExportEnvironmentExecuted);
            OpenDataFolderCommand = new DelegateCommandEx(OnOpenDataFolderCommand);

            OpenUrlCommand = new DelegateCommandEx<UrlInfo>(OnOpenUrlExecuted).WithAnalytics(typeof(ResearchMenuAnalytics)).WithAnalytics(typeof(MarketAnalysisAnalytics));
            ClassicViewLayoutCommand = new DelegateCommandEx(OnClassicViewLayoutCommand).WithAnalytics(new MenuModeAnalytics("Classic menu"));
            RibbonTabsViewLayoutCommand = new DelegateCommandEx(OnRibbonTabsViewLayoutCommand).WithAnalytics(new MenuModeAnalytics("Tab menu hover"));
            RibbonTabsAndCommandsLayoutCommand = new DelegateCommandEx(OnRibbonTabsAndCommandsLayoutCommand).WithAnalytics(new MenuModeAnalytics("Tab menu fixed"));

            DiagnosticsModeCommand = new DelegateCommandEx(OnDiagnosticsMode);

            // Built before the quick lists below, because GetIndicatorQuickListItems and
            // GetTsQuickListItems copy these fields into their items; an earlier fill would hold
            // null commands.
            _addSelectedIndicatorCommand = new DelegateCommandEx<IIndicatorAdapter>(OnAddSelectedIndicatorCommand);
            _indicatorQuickListConfigureCommand = new DelegateCommandEx(OnIndicatorQuickListConfigureCommand);
            _addSelectedTsCommand = new DelegateCommandEx<ITradingSystemAdapter>(OnAddSelectedTsCommand);
            _tsQuickListConfigureCommand = new DelegateCommandEx(OnTsQuickListConfigureCommand);

            GcCollectCommand = new DelegateCommandEx(OnGcCollectCommand);
            // Enabled only in debug mode, and only when the command-line service says the fake
            // price provider is in use.
            GenerateFakePricesCommand = new DelegateCommandEx(OnGenerateFakePricesCommand, CanGenerateFakePricesCommand);
            TrackDispatcherOperationsCommand = new DelegateCommandEx(OnTrackDispatcherCommand);

            DiagnosticCommands = diagnosticCommands;

            // Every subscription asks for UI-thread delivery, so the handlers can change bound
            // collections and raise property changes directly.
            EventAggregator.GetEvent<ViewCollectionChangedEvent>()
                .Subscribe(OnViewCollectionChanged, ThreadOption.UIThread);

            EventAggregator.GetEvent<ChartWindowHistoryChangedEvent>()
                .Subscribe(OnChartWindowHistoryChanged, ThreadOption.UIThread);

            EventAggregator.GetEvent<WorkspaceListChangedEvent>()
                .Subscribe(OnWorkspaceListChanged, ThreadOption.UIThread);

            EventAggregator.GetEvent<ServerSettingsChangedEvent>()
                .Subscribe(OnServerSettingsChanged, ThreadOption.UIThread);

            EventAggregator.GetEvent<RestoreWorkspaceEvent>()
                .Subscribe(OnRestoreWorkspace, ThreadOption.UIThread);

            EventAggregator.GetEvent<ProfilesLoadedEvent>()
                .Subscribe(OnProfilesLoaded, ThreadOption.UIThread);

            EventAggregator.GetEvent<DiagnosticsModeChangedEvent>()
                .Subscribe(OnDiagnosticsModeChanged, ThreadOption.UIThread);

            EventAggregator.GetEvent<IndicatorQuickListChangedEvent>()
                .Subscribe(OnIndicatorQuickListChangedEvent, ThreadOption.UIThread);

            EventAggregator.GetEvent<TradingSystemQuickListChangedEvent>()
                .Subscribe(OnTradingSystemQuickListChangedEvent, ThreadOption.UIThread);

            ResearchMenu = new ObservableCollectionEx<MenuItemInfo>();
            ResearchAndIdeasGroup = new ObservableCollectionEx<MenuItemInfo>();

            FaradayResearchGroup = new ObservableCollectionEx<MenuItemInfo>();
            RecogniaResearchGroup = new ObservableCollectionEx<MenuItemInfo>();
            AutochartistGroup = new ObservableCollectionEx<MenuItemInfo>();

            // Both quick lists are built once here. They are refilled on the quick-list change
            // events and on language changes.
            IndicatorQuickList = new ObservableCollection<MenuItemInfo>(GetIndicatorQuickListItems());
            TradingSystemQuickList = new ObservableCollection<MenuItemInfo>(GetTsQuickListItems());

            // Before login, workspaces, chart history and views stay empty; OnSessionStatusChanged
            // fills them when the status becomes LoggedIn.
            if (Session.Status == SessionStatus.LoggedIn)
            {
                InitializeWorkspaces();
                UpdateChartHistoryCollection();
                UpdateViewCollection();
            }

            OnPropertyChanged("RibbonContentHeight");
            // Restores the saved ribbon layout. Setting the two flags also writes them back
            // through SaveMainMenuViewMode.
            LoadMainMenuViewMode();

            if (IsDebugMode)
            {
                UnhandledExceptionWindowCommand = new DelegateCommandEx<object>(OnUnhandledExceptionWindowCommand);
                TestUrlCommand = new DelegateCommandEx<object>(OnTestUrlCommand);
            }
        }

        public override void OnClose()
        {
            // Base cleanup runs first, then each Prism handler is unsubscribed. UrlsChangedEvent
            // is released too, paired with the OnUrlsChanged override that rebuilds the research
            // items.
            base.OnClose();

            EventAggregator.GetEvent<IndicatorQuickListChangedEvent>()
                .Unsubscribe(OnIndicatorQuickListChangedEvent);

            EventAggregator.GetEvent<TradingSystemQuickListChangedEvent>()
                .Unsubscribe(OnTradingSystemQuickListChangedEvent);

            EventAggregator.GetEvent<ViewCollectionChangedEvent>()
                .Unsubscribe(OnViewCollectionChanged);

            EventAggregator.GetEvent<ChartWindowHistoryChangedEvent>()
                .Unsubscribe(OnChartWindowHistoryChanged);

            EventAggregator.GetEvent<WorkspaceListChangedEvent>()
                .Unsubscribe(OnWorkspaceListChanged);

            EventAggregator.GetEvent<ServerSettingsChangedEvent>()
                .Unsubscribe(OnServerSettingsChanged);

            EventAggregator.GetEvent<RestoreWorkspaceEvent>()
                .Unsubscribe(OnRestoreWorkspace);

            EventAggregator.GetEvent<UrlsChangedEvent>()
                .Unsubscribe(OnUrlsChanged);

            EventAggregator.GetEvent<ProfilesLoadedEvent>()
                .Unsubscribe(OnProfilesLoaded);

            EventAggregator.GetEvent<DiagnosticsModeChangedEvent>()
                .Unsubscribe(OnDiagnosticsModeChanged);
        }

        private void OnShowPaleteCommand()
        {
            // Shows the theme registry's current palette object through the interaction service.
            InteractionService.ShowObject(_themeRegistry.Palette);
        }

        private void OnTrackDispatcherCommand()
        {
            // Toggles dispatcher tracking; Start receives a null argument. The caption
            // notification follows in either branch.
            if (_dispatcherDiagnostics.IsActive)
            {
                _dispatcherDiagnostics.Stop();
            }
            else
            {
                _dispatcherDiagnostics.Start(null);
            }

            OnPropertyChanged("DispatcherDiagnosticCommandName");
        }

        private bool CanGenerateFakePricesCommand()
        {
            return IsDebugMode && _commandLineService.UseFakePriceProvider;
        }

        private void OnGenerateFakePricesCommand()
        {
            InteractionService.ShowDialog<GenerateFakePricesView, GenerateFakePricesViewModel>();
        }

        private void OnGcCollectCommand()
        {
            // Forces a full collection, then blocks until the finalizers queued by it have run.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        private void OnUnhandledExceptionWindowCommand(object arg)
        {
            // Throws only in debug mode, and nothing in this method catches the exception.
            if (IsDebugMode)
            {
                throw new TestException("Test error");
            }
        }

        private void OnTradingSystemQuickListChangedEvent(EventArgs obj)
        {
            // Fill replaces the list with a freshly built one, including the leading configure
            // entry and separator.
            TradingSystemQuickList.Fill(GetTsQuickListItems());
        }

        private void OnIndicatorQuickListChangedEvent(EventArgs obj)
        {
            IndicatorQuickList.Fill(GetIndicatorQuickListItems());
        }

        private void OnDiagnosticsModeChanged(object obj)
        {
            OnPropertyChanged("DiagnosticsModeValue");
        }

        private void OnTestUrlCommand(object obj)
        {
            // A null result, as from a cancelled prompt, skips showing anything.
            var url = InteractionService.ShowPrompt("Text_ShowUrl", "Text_EnterUrl");

            if (url == null)
            {
                return;
            }

            InteractionService.ShowUrl(url, "Test url");
        }

        private void OnRibbonViewChanged()
        {
            // Acts only when OnLocalizationChange remembered a tab. Clearing the field afterwards
            // makes the restore happen once, not on every later view assignment.
            if (_lastRibbonTab == null)
            {
                return;
            }

            RibbonView.SetActiveTab(_lastRibbonTab);
            _lastRibbonTab = null;
        }

        private void OnDiagnosticsMode()
        {
            // Stopping happens immediately, but starting goes through the settings dialog. The
            // label refresh comes from DiagnosticsModeChangedEvent, not from here.
            if (_diagnosticsService.IsActive)
            {
                _diagnosticsService.Stop();
            }
            else
            {
                InteractionService.ShowDialog<DiagnosticsSettingsView, DiagnosticsSettingsViewModel>();
            }
        }

        private void OnActivateViewCommand(ItemModel<string> item)
        {
            // item.Value holds the view id, because UpdateViewCollection builds each ItemModel
            // from the view's Title and Id.
            DockingService.ActivateView(item.Value);
        }

        private void OnProfilesLoaded(Profile[] obj)
        {
            // Only re-notifies a base property; the profile array itself is ignored.
            OnPropertyChanged(IsTradingModeSwitchingEnabledPropertyName);
        }

        private void OnWorkspaceListChanged(object obj)
        {
            InitializeWorkspaces();
        }

        private void OnChartWindowHistoryChanged(ChartHistoryItem[] obj)
        {
            UpdateChartHistoryCollection();
        }

        private void OnViewCollectionChanged(object obj)
        {
            UpdateViewCollection();
        }

        protected override void OnUrlsChanged(EventArgs obj)
        {
            // Base URL handling runs first, then the research menu is rebuilt from UrlService.
            base.OnUrlsChanged(obj);

            FillResearch();
        }

        private void OnRestoreWorkspace(Workspace obj)
        {
            // The restored workspace is ignored; only the name notification is raised, and the
            // getter reads the service.
            OnPropertyChanged("CurrentWorkspaceName");
        }

        private void OnTsQuickListConfigureCommand()
        {
            // The cast to the terminal-specific view model is needed to reach
            // QuickListConfigureCommand. With no active chart, or a model of another type, nothing
            // happens.
            var viewModel = ActiveChartViewModel?.TradingSystemsModel as TerminalTradingSystemsViewModel;
            viewModel?.QuickListConfigureCommand?.Execute();
        }

        private void OnAddSelectedTsCommand(ITradingSystemAdapter adapter)
        {
            // Each null-conditional step makes this a no-op without an active chart. The trading
            // system adapter is passed to TradingSystemsModel's AddSelectedIndicatorCommand.
            ActiveChartViewModel?.TradingSystemsModel?.AddSelectedIndicatorCommand?.Execute(adapter);
        }

        private void OnIndicatorQuickListConfigureCommand()
        {
            var chartViewModel = ActiveChartViewModel?.IndicatorsModel as TerminalIndicatorsViewModel;
            chartViewModel?.QuickListConfigureCommand?.Execute();
        }

        private void OnAddSelectedIndicatorCommand(IIndicatorAdapter adapter)
        {
            // The indicator adapter comes from the quick-list item's CommandArgument set in
            // GetIndicatorQuickListItems.
            ActiveChartViewModel?.IndicatorsModel?.AddSelectedIndicatorCommand?.Execute(adapter);
        }

        private void OnHelpCommand()
        {
            InteractionService.ShowUrl(UrlService.GetHelpUrl());
        }

        private void OnChangeHandlerCommand(string text)
        {
            // CanExecute already requires IsChartActive. Without an active chart view model, the
            // null-conditional call does nothing.
            ActiveChartViewModel?.ChangeHandlerCommand.Execute(text);
        }

        private void OnTestCommand()
        {
            // Test action that wraps the application's main window handle and passes it to Spoof.
            Spoof(new Hwnd(Application.MainWindow));
        }

        /// <summary>
        /// Posts two message codes to the window 4000 times each, then counts how many messages
        /// PeekMessage returns before it reports none, and writes the count to the console. If an
        /// exception occurs, the index written shows how far posting got; it reads 4000 if the
        /// failure came later, during peeking.
        /// </summary>
        private static void Spoof(Hwnd handle)
        {
            int index = 0;
            NativeMessage message = new NativeMessage();

            try
            {
                for (; index < 4000; index++)
                {
                    handle.PostMessage(516u, IntPtr.Zero, IntPtr.Zero);
                    handle.PostMessage(517u, IntPtr.Zero, IntPtr.Zero);
                }

                int x = 0;
                while (handle.PeekMessage(out message, 0u, 0u, 1u))
                {
                    x++;
                }

                Console.WriteLine("Extracted messages {0}", x);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error on index {0}", index);
                Console.WriteLine(e.ToString());
            }
        }

        protected override void OnLocalizationChange(EventArgs obj)
        {
            base.OnLocalizationChange(obj);

            // Remembers the active tab so OnRibbonViewChanged can restore it when a new RibbonView
            // is assigned.
            _lastRibbonTab = RibbonView.GetActiveTab();

            OnPropertyChanged("RibbonContentHeight");
            // Chart history labels and quick-list captions are localized text, so they are rebuilt
            // for the new language.
            UpdateChartHistoryCollection();

            FillIndicatorQuickList();
            FillTsQuickList();

            OnPropertyChanged("DiagnosticsModeValue");
        }

        private void OnExportEnvironmentExecuted()
        {
            InteractionService.ShowDialog<ExportEnvironmentView, ExportEnvironmentViewModel>();
        }

        private void OnImportEnvironmentExecuted()
        {
            InteractionService.ShowDialog<ImportEnvironmentView, ImportEnvironmentViewModel>();
        }

        private void OnOpenDataFolderCommand()
        {
            // The folder path comes from the path builder for FolderType.AquaData and is opened
            // through the interaction service.
            var path = _pathBuilder.GetFolderPath(FolderType.AquaData);

            InteractionService.OpenFolder(path);
        }

        private void InitializeWorkspaces()
        {
            var workspaces = WorkspaceService.GetWorkspaces();
            // Init replaces the whole list. Each item receives the localization registry along
            // with its workspace.
            Workspaces.Init(workspaces.Select(e => new WorkspaceItemModel(LocalizationRegistry, e)));
        }

        private void OnSwitchWorkspaceExecuted(WorkspaceItemModel workspaceItemModel)
        {
            // The switch is published only if the docking service allows closing the current
            // views, given this key.
            if (DockingService.CanClose(SwitchWorkspaceWithTradingSystemKey))
            {
                EventAggregator.GetEvent<RestoreWorkspaceShortcutEvent>().Publish(workspaceItemModel.Workspace);
            }
        }

        private void OnSaveAsWorkspaceExecuted()
        {
            var exportDataViewModel = InteractionService.ShowDialogEx<WorkspaceNameView, WorkspaceNameViewModel>();

            // GetValueOrDefault treats a null DialogResult the same as a cancel.
            if (!exportDataViewModel.DialogResult.GetValueOrDefault())
            {
                return;
            }

            try
            {
                // Save-as changes the current workspace name, so its notification is raised before
                // the confirmation box.
                WorkspaceService.SaveCurrentAs(exportDataViewModel.Name);
                OnPropertyChanged("CurrentWorkspaceName");

                InteractionService.ShowInfoBox(WorkspaceSavedAsKey, exportDataViewModel.Name);
            }
            catch (PathTooLongException)
            {
                InteractionService.ShowErrorBox(LocalizationRegistry.CurrentProvider.GetString(WorkspaceNameIsToLong, false));
            }
            catch (Exception e)
            {
                _logger.Warning("Error save workspace {0}", e);
            }
        }

        protected override void OnActiveViewChanged(object value)
        {
            // ActiveView is refreshed before CloneChartCommand re-queries IsChartActive, and
            // before the base handlers run.
            ActiveView = DockingService.GetActiveView();
            CloneChartCommand.RaiseCanExecuteChanged();

            base.OnActiveViewChanged(value);
        }

        private void OnCloseAllWindowsExecute()
        {
            // CloseAll runs only if the user confirms.
            InteractionService.ShowConfirmationBoxForKey(CloseWindowsConfirmKey, CloseAll);
        }

        private bool CanCloseAllWindowsCommand()
        {
            // Enabled when docked views exist or the interaction service reports open views.
            return ViewsAvailable || InteractionService.OpenedViews.IsNotEmpty();
        }

        private void CloseAll()
        {
            // Docked views close first, then every open interaction view. ToArray takes a snapshot
            // so that closing a view cannot alter the sequence being walked.
            DockingService.CloseAllViews();

            InteractionService.OpenedViews.ToArray().ForEach(e =>
            {
                e.Close();
            });
        }

        private void OnChangeThemeCommand(Theme theme)
        {
            // The theme switch is queued on the current dispatcher, so it applies after this
            // command returns. The skin name is saved right away, before the theme actually
            // changes.
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
            {
                _themeRegistry.CurrentTheme = theme;
            }));

            _settingsService.SaveData(SolnoTix.Services.SettingsDataType.Skin, theme.ThemeName);
        }

        private void OnChangeLanguageCommand(LanguageInfo language)
        {
            _localizationService.ChangeCurrentLanguage(language);
        }

        private void OnOpenHistoryChartExecute(ChartHistoryItem historyItem)
        {
            // A KPI ticket is started before opening, so the chart open is measured from the
            // click. The MainMenu origin marks it as opened from the history menu.
            var ticket = _kpiChartTicketService.Start();
            DockingService.OpenChart(historyItem, Origin.MainMenu, ticket);
        }

        protected void OnServerSettingsChanged(IServerSettings obj)
        {
            UpdateServerSettingsAwareCommands();
        }
        private void UpdateServerSettingsAwareCommands()
        {
            // Re-notifies the four server-setting flags together. It is called on server settings
            // changes and from UpdateLoginAwareCommands.
            OnPropertyChanged("IsNewsVisible", "IsBackTestVisible", "IsAlertsVisible", "IsFeedbackVisible");
        }

        private void OnOpenUrlExecuted(UrlInfo url)
        {
            InteractionService.ShowUrl(url);
        }

        private void OnClassicViewLayoutCommand()
        {
            // Classic layout only hides the ribbon; the minimized flag keeps its last value.
            IsRibbonVisible = false;
        }

        private void OnRibbonTabsAndCommandsLayoutCommand()
        {
            // Tabs with commands shown means visible and not minimized. The extra
            // IsRibbonMinimized notification is raised whether or not Set raised one.
            IsRibbonVisible = true;
            IsRibbonMinimized = false;
            OnPropertyChanged("IsRibbonMinimized");
        }

        private void OnRibbonTabsViewLayoutCommand()
        {
            // Tabs-only layout: the ribbon is visible but minimized, with the same explicit
            // notification as the layout above.
            IsRibbonVisible = true;
            IsRibbonMinimized = true;
            OnPropertyChanged("IsRibbonMinimized");
        }

        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private static MenuItemInfo CreateResearchItem(ICommand command, UrlInfo urlInfo)
        {
            // The URL lower-cased in the invariant culture becomes the automation id; a null URL
            // leaves it null.
            var automationId = urlInfo.Url?.ToLower(CultureInfo.InvariantCulture);
            return new MenuItemInfo
            {
                Name = urlInfo.Title,
                Command = command,
                CommandArgument = urlInfo,
                ImageUrl = GetImageUrl(urlInfo),
                IsSeparatorVisible = true,
                AutomationId = automationId
            };
        }

        private static string GetImageUrl(UrlInfo info)
        {
            // Checks run in order: a URL equal to MarketAnalysisUrl, ignoring case, gets the
            // market image; otherwise an Icon equal to the calendar key gets the calendar image;
            // anything else gets no image.
            if (string.Equals(info.Url, MarketAnalysisUrl, StringComparison.OrdinalIgnoreCase))
            {
                return MarketAnalysisImageUrl;
            }
            if (info.Icon == EconomicCalendarIconKey)
            {
                return EconomicCalendarImageUrl;
            }
            return null;
        }

        private void FillResearch()
        {
            // Groups are built in order: general research first, then the three URL provider
            // lists. For example, 3 general items and 2 in each provider list give a 9-entry menu,
            // with the separator hidden on the last item of each group.
            ResearchAndIdeasGroup.Fill(GetResearchMenuItems());

            var faradayMenuItems = CreateResearchItems(UrlService.GetFaradayUrls());
            var faradayGroup = CreateResearchMenuItemsGroup(FaradayResearchGroup, faradayMenuItems);

            var recogniaMenuItems = CreateResearchMenuItemsGroup(UrlService.GetRecogniaUrls(), recogniaAnalyticType);
            var recogniaGroup = CreateResearchMenuItemsGroup(RecogniaResearchGroup, recogniaMenuItems);

            var autochartistMenuItems = CreateResearchMenuItemsGroup(UrlService.GetAutochartistUrls(), autochartistAnalyticType);
            var autochartistGroup = CreateResearchMenuItemsGroup(AutochartistGroup, autochartistMenuItems);

            ResearchMenu.Fill(ResearchAndIdeasGroup.Concat(faradayGroup).Concat(recogniaGroup).Concat(autochartistGroup));
        }

        private static MenuItemInfo[] CreateResearchMenuItemsGroup(ObservableCollectionEx<MenuItemInfo> group, MenuItemInfo[] items)
        {
            // Hides the separator of the last item, fills the bound group, and returns a snapshot
            // of it for concatenation.
            items.LastOrDefault().Do(e => e.IsSeparatorVisible = false);
            group.Fill(items);
            return group.ToArray();
        }

        private MenuItemInfo[] CreateResearchItems(UrlInfo[] urls)
        {
            // Every item shares OpenUrlCommand, with its UrlInfo passed as the command argument.
            return urls.Select(e => CreateResearchItem(OpenUrlCommand, e)).ToArray();
        }
        
        private MenuItemInfo[] CreateResearchMenuItemsGroup(Func<UrlInfo>[] urls, string analyticType)
        {
            ICollection<MenuItemInfo> researchItems = new List<MenuItemInfo>();
            string prefix = "MainMenu_ResearchAndIdeas_";

            // Each item captures its delegate, so a click calls it again and opens the URL current
            // at that moment. The title, however, is read once here. CanExecute follows
            // IsLoggedIn. For example, a title of "Daily Ideas" gives the automation id
            // "MainMenu_ResearchAndIdeas_DailyIdeas".
            foreach (var url in urls)
            {
                var urlInfo = url();
                string analyticAction = urlInfo.Title + " Opened";

                researchItems.Add(new MenuItemInfo
                {
                    Name = urlInfo.Title,
                    Command = new DelegateCommandEx(() => InteractionService.ShowUrl(url()), () => IsLoggedIn)
                        .WithAnalytics(GetAnalytics(analyticType, analyticAction)),
                    ImageUrl = null,
                    IsSeparatorVisible = true,
                    AutomationId = prefix + urlInfo.Title.Replace(" ", string.Empty)
                });
            }

            return researchItems.ToArray();
        }

        private static IAnalytics GetAnalytics(string analyticsType, string actionName)
        {
            // An unrecognized type yields null analytics. The action name is used for both
            // constructor arguments.
            if (analyticsType == recogniaAnalyticType)
            {
                return new RecogniaAnalytics(actionName, actionName);
            }

            if (analyticsType == autochartistAnalyticType)
            {
                return new AutochartistAnalytics(actionName, actionName);
            }

            return null;
        }

        private void FillIndicatorQuickList()
        {
            IndicatorQuickList.Fill(GetIndicatorQuickListItems());
        }

        private void FillTsQuickList()
        {
            TradingSystemQuickList.Fill(GetTsQuickListItems());
        }

        private IEnumerable<MenuItemInfo> GetResearchMenuItems()
        {
            var items = new List<MenuItemInfo>();

            // Items are added in a fixed order: news, economic calendar, URL research, technical,
            // fundamental, then insider, each only when its condition holds. The last item added
            // loses its separator.
            if (IsNewsVisible)
            {
                items.Add(CreateItem("Text_News", "IconNews", ViewCommands.ShowNewsCommand, null));
            }

            if (Session.ServerSettings != null && Session.ServerSettings.IsEconomicCalendarEnabled)
            {
                items.Add(CreateItem(EconomicCalendarHeaderKey, EconomicCalendarImageUrl, ViewCommands.EconomicCalendarCommand, null, Session.ServerSettings.EconomicCalendar.Data.Title));
            }
            items.AddRange(CreateResearchItems(UrlService.GetResearchUrls()));

            // The technical and fundamental entries depend on CanExecute at build time, so a
            // change in it shows up only after FillResearch runs again.
            if (ViewCommands?.TechnicalCommand.CanExecute() == true)
            {
                items.Add(CreateItem(TechnicalAnalysisHeaderKey, null, ViewCommands.TechnicalCommand, null));
            }

            if (ViewCommands?.FundamentalCommand.CanExecute() == true)
            {
                items.Add(CreateItem(FundamentalResearchHeaderKey, null, ViewCommands.FundamentalCommand, null));
            }

            if (Session.ServerSettings != null && Session.ServerSettings.ShowCalleriaInsider)
            {
                items.Add(CreateItem("Calleria_Insider_Text", null, ViewCommands.CalleriaInsiderCommand, null));
            }

            items.LastOrDefault().Do(e => e.IsSeparatorVisible = false);

            return items;
        }

        private IEnumerable<MenuItemInfo> GetTsQuickListItems()
        {
            // A configure entry and a separator always lead, followed by one item per quick-list
            // trading system with its adapter as CommandArgument. An empty quick list leaves just
            // those two entries.
            return new[]
            {
                new MenuItemInfo { Name = GetString(ConfigureQuickListKey, false), Command = _tsQuickListConfigureCommand },
                new MenuItemInfo { IsSeparator = true }
            }.Concat(_tradingSystemRepository.GetObjects(ItemCategory.QuickList).Select(e =>
                    new MenuItemInfo { Name = e.Name, CommandArgument = e, Command = _addSelectedTsCommand })).ToArray();
        }

        private IEnumerable<MenuItemInfo> GetIndicatorQuickListItems()
        {
            // Same layout as the trading system list, but built from quick-list indicators and
            // routed to the indicator commands.
            return new[]
            {
                new MenuItemInfo { Name = GetString(ConfigureQuickListKey, false), Command = _indicatorQuickListConfigureCommand },
                new MenuItemInfo { IsSeparator = true }
            }.Concat(_indicatorRepository.GetObjects(ItemCategory.QuickList).Select(e =>
                new MenuItemInfo { Name = e.Name, CommandArgument = e, Command = _addSelectedIndicatorCommand })).ToArray();
        }

        public void UpdateViewCollection()
        {
            var views = DockingService.ListAllViews().ToArray();

            // Sync matches existing items to views by Id, and the last lambda refreshes an
            // existing item's Name from the view's Title.
            Views.Sync(views, item => item.Id, item => item.Value, item => new ItemModel<string>(item.Title, item.Id), (i, v) => i.Name = v.Title);
            OnPropertyChanged("ViewsAvailable");

            // Both commands' CanExecute depends on ViewsAvailable, so they are re-queried after
            // every sync.
            CloseAllWindowsCommand.RaiseCanExecuteChanged();
            ActivateViewCommand.RaiseCanExecuteChanged();
        }

        private void UpdateChartHistoryCollection()
        {
            // Rebuilt from scratch with the newest CreationDate first. Labels are localized
            // through ToString(LocalizationRegistry), which is why language changes also call
            // this.
            ChartHistoryItems.Clear();
            var viewModels = _chartWindowHistoryService.ListAll()
                .OrderByDescending(p => p.CreationDate)
                .Select(item => new ItemModel<ChartHistoryItem>(item.ToString(LocalizationRegistry), item));

            ChartHistoryItems.AddRange(viewModels);
            OnPropertyChanged("IsChartWindowHistoryEnabled");
        }

        private void OnManageTemplatesExecuted()
        {
            // Opens the chart template list as a docked panel.
            DockingService.OpenView(new PanelInfo(CommonViews.ChartTemplateList));
        }
    
        private void OnCloneActiveChart()
        {
            // Clones the docking service's active chart model, and does nothing when there is
            // none.
            DockingService.GetActiveChartModel()?.CloneChartCommand.Execute();
        }

        private void UpdateCommands()
        {
            // Re-raises two alert commands and rebuilds the research items, whose contents depend
            // on the session and server settings.
            AlertListCommand.RaiseCanExecuteChanged();
            OpenTradingSystemAlertsCommand.RaiseCanExecuteChanged();

            FillResearch();
        }

        private void SaveMainMenuViewMode()
        {
            // Both flags are written together, so changing one flag also re-saves the current
            // value of the other.
            var viewMode = new MainMenuViewMode
            {
                IsRibbonMinimized = IsRibbonMinimized,
                IsRibbonVisible = IsRibbonVisible,
            };

            _settingsService.SaveData(SolnoTix.Services.SettingsDataType.MainMenuViewMode, viewMode);
        }

        private void LoadMainMenuViewMode()
        {
            // With no saved mode, the first run shows the ribbon fully (visible, not minimized),
            // and later runs start hidden and minimized. In both branches the minimized flag is
            // set before the visible flag.
            var viewMode = _settingsService.LoadData<MainMenuViewMode>(SolnoTix.Services.SettingsDataType.MainMenuViewMode);

            if (viewMode != null)
            {
                IsRibbonMinimized = viewMode.IsRibbonMinimized;
                IsRibbonVisible = viewMode.IsRibbonVisible;
            }
            else
            {
                IsRibbonVisible = _settingsService.IsInitialRun;
                IsRibbonMinimized = !_settingsService.IsInitialRun;
            }
        }

        private void SaveRibbonSettings()
        {
            // Only the active tab name is saved. LoadRibbonSettings passes null to SetActiveTab
            // when nothing was stored.
            var settings = new RibbonSettings
            {
                LastRibbonTab = RibbonView.GetActiveTab(),
            };

            _settingsService.SaveData(SolnoTix.Services.SettingsDataType.RibbonSettings, settings);
        }

        private void LoadRibbonSettings()
        {
            var settings = _settingsService.LoadData<RibbonSettings>(SolnoTix.Services.SettingsDataType.RibbonSettings);
            RibbonView.SetActiveTab(settings?.LastRibbonTab);
        }

        protected override void UpdateLoginAwareCommands()
        {
            base.UpdateLoginAwareCommands();
            // Re-raises AccountInformationCommand's CanExecute after the base refresh.
            AccountInformationCommand.RaiseCanExecuteChanged();
            // Server-setting visibility flags are refreshed as well.
            UpdateServerSettingsAwareCommands();
        }

        protected override void OnSessionStatusChanged(SessionStatusChangedEventArgs obj)
        {
            base.OnSessionStatusChanged(obj);
            // The tab is saved and restored only while the ribbon is fully shown. LogoutInProgress
            // saves it before logout completes, and LoggedIn restores it.
            if (IsRibbonVisible && !IsRibbonMinimized)
            {
                if (obj.NewStatus == SessionStatus.LoggedIn)
                {
                    LoadRibbonSettings();
                }

                if (obj.NewStatus == SessionStatus.LogoutInProgress)
                {
                    SaveRibbonSettings();
                }
            }

            // Both LoggedIn and LoggedOut refresh the login-dependent parts: research links, chart
            // history, workspaces, help visibility and the help command's CanExecute. Other
            // statuses, such as LogoutInProgress, skip this refresh.
            if (obj.NewStatus == SessionStatus.LoggedIn || obj.NewStatus == SessionStatus.LoggedOut)
            {
                UpdateCommands();
                UpdateChartHistoryCollection();
                InitializeWorkspaces();
                OnPropertyChanged("IsHelpVisible", "IsTradingAdvisorVisible");
                HelpCommand.RaiseCanExecuteChanged();
            }
        }
    }
}
