/*
 * Backs a terminal toolbar. It exposes commands that need a login, commands forwarded from the
 * shared view commands, and chart commands that act on whichever chart the docking service reports
 * as active. The constructor stores its services, builds the commands, reads the stored one-click
 * setting and builds the markets menu if a session is already logged in. It then subscribes to
 * session, watchlist, active-view, localization, global-settings and URL events on the UI thread.
 * Most of those events end in InitializeMarketsMenu, which rebuilds both menus from the watchlist
 * service. The one-click toggle and the global settings are synchronised in both directions
 * through OnIsOneClickModeChanged and OnTradingModeChange.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Windows.Input;
using IxneDor.Business.Events;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Extensions;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.Events;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ContextMenus;
using SolnoTix.Services.Analytics;
using SolnoTix.Services.Events;
using SolnoTix.Services.Info;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.SessionManagement;
using SolnoTix.Services.Markets;
using SolnoTix.Services.TradingAdvisor;
using SolnoTix.TerminalModule.Business.Analytics;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.Business.Workspaces;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.ViewModels.InstrumentChart;
using SolnoTix.TerminalModule.ViewModels.Properties;
using SolnoTix.TerminalModule.ViewModels.Properties.ViewModels;
using SolnoTix.TerminalModule.Views.Docking;
using SolnoTix.TerminalModule.Views.Dialogs;
using SolnoTix.UI.ViewModels.Dialogs.Algorithms;
using SolnoTix.UI.Views.Dialogs;
using SolnoTix.Enums;
using Prism.Events;
using ItemModel = IxneDor.Core.ItemModel<bool?>;
using Screens = SolnoTix.TerminalModule.Views.Docking.TerminalViews;

namespace SolnoTix.TerminalModule.ViewModels
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class ToolBarViewModel : ViewModelBase
    {
        /// <summary>
        /// Property names are taken from expressions rather than literals, so the change
        /// notifications raised in OnActiveViewChanged and UpdateLoginAwareCommands follow any
        /// rename of the properties.
        /// </summary>
        public static readonly string ActiveChartViewModelPropertyName = PropertyName.For<ToolBarViewModel>(p => p.ActiveChartViewModel);
        protected static readonly string IsChartActivePropertyName = PropertyName.For<ToolBarViewModel>(p => p.IsChartActive);
        protected static readonly string IsTradingModeSwitchingEnabledPropertyName = PropertyName.For<MainMenuViewModel>(p => p.IsTradingModeSwitchingEnabled);

        /// <summary>
        /// Image keys for the fixed markets-menu entries, passed to CreateItem as the item's
        /// ImageUrl.
        /// </summary>
        private const string SearchForMarketImageUrl = "IconSearchForMarkets";
        private const string PopularMarketsImageUrl = "IconPopularMarkets";
        private const string NewWatchlistImageUrl = "IconCreateNewWatchlist";
        /// <summary>
        /// Header keys serve two purposes: GetString turns them into labels, and CreateItem reuses
        /// them unchanged as AutomationId.
        /// </summary>
        private const string SearchForMarketHeaderKey = "MainMenu_View_DealingRates_SearchForMarket";
        private const string PopularMarketsHeaderKey = "MainMenu_View_DealingRates_PopularMarkets";
        private const string NewWatchlistHeaderKey = "Watchlist_NewWatchlistButton_Title";
        private const string WatchlistHeaderKey = "Text_Watchlist";

        /// <summary>
        /// Localization keys for the labels of the two TradingModes entries.
        /// </summary>
        private const string OneClickOrderKey = "PropertyItem_OneClickOrder";
        private const string OrderRequestWindowKey = "PropertyItem_OrderRequestWindow";
        /// <summary>
        /// Key handed to ShowInfoBox once the current workspace has been saved.
        /// </summary>
        private const string WorkspaceSavedKey = "MainMenu_View_Workspaces_WorkspaceSaved";

        private readonly ITradingAdvisorService _tradingAdvisorService;
        private readonly IWatchlistService _watchlistService;
        
        /// <summary>
        /// Reassigned every time CreateMarketsCommonMenuItem is enumerated, so it follows the URL
        /// service after each menu rebuild.
        /// </summary>
        private UrlInfo _dmaWidgetUrl;
        
        /// <summary>
        /// OnIsOneClickModeChanged writes this field directly to undo a switch without running the
        /// setter again.
        /// </summary>
        private bool _isOneClickTradingMode;

        /// <summary>
        /// Each rebuild replaces the whole collection, and bindings see a property change;
        /// WatchlistsMenuItems instead keeps one instance and has its contents replaced.
        /// </summary>
        private ObservableCollectionEx<MenuItemInfo> _marketsMenuItems;

        private bool _watchlistsEnabled;

        protected IUrlService UrlService { get; }
        protected IBrandedApplication Application { get; }
        protected IPropertyRegistry PropertyRegistry { get; }
        protected ITerminalWorkspaceService WorkspaceService { get; }
        protected ITerminalDockingService DockingService { get; }
        protected ISession Session { get; }
        protected IInteractionService InteractionService { get; }
        
        public bool IsDebugMode { get; }
        /// <summary>
        /// Computed from the session on every read; OnSessionStatusChanged raises the change
        /// notification for it.
        /// </summary>
        public bool IsLoggedIn => Session.Status == SessionStatus.LoggedIn;

        public UrlInfo DmaWidgetUrl
        {
            get => _dmaWidgetUrl;
            private set => Set(ref _dmaWidgetUrl, value);
        }

        public bool IsOneClickTradingMode
        {
            get => _isOneClickTradingMode;
            // Set receives OnIsOneClickModeChanged as a callback, which copies the new value into
            // the global settings.
            set => Set(ref _isOneClickTradingMode, value, OnIsOneClickModeChanged);
        }

        public ObservableCollectionEx<MenuItemInfo> MarketsMenuItems
        {
            get => _marketsMenuItems;
            private set => Set(ref _marketsMenuItems, value);
        }

        public ObservableCollectionEx<MenuItemInfo> WatchlistsMenuItems { get; }

        public bool WatchlistsEnabled
        {
            get => _watchlistsEnabled;
            private set => Set(ref _watchlistsEnabled, value);
        }

        /// <summary>
        /// Queried from the docking service on each read, so it is null whenever no chart is the
        /// active view.
        /// </summary>
        public InstrumentChartViewModel ActiveChartViewModel => DockingService.GetActiveChartModel();

        public bool IsChartActive => ActiveChartViewModel != null;

        public IEnumerable<ItemModel> TradingModes
        {
            get
            {
                // The boolean in each pair is the value the toggle stores: true means one-click
                // orders, false means the order request window. Labels are looked up on every
                // enumeration, so they use the current language.
                yield return new ItemModel(LocalizationRegistry.CurrentProvider.GetString(OneClickOrderKey), true);
                yield return new ItemModel(LocalizationRegistry.CurrentProvider.GetString(OrderRequestWindowKey), false);
            }
        }

        /// <summary>
        /// This is computed on each read; the login-aware update announces it.
        /// </summary>
        public bool IsTradingModeSwitchingEnabled => IsLoggedIn && _tradingAdvisorService.CanTrade(null);

        public IDelegateCommand EditSettingsCommand { get; }
        public IDelegateCommand SaveWorkspaceCommand { get; }
        /// <summary>
        /// Forwarding properties return the commands of the shared IViewCommands instance rather
        /// than creating new ones.
        /// </summary>
        public IDelegateCommand<ViewType> ShowPanelCommand => ViewCommands.ShowPanelCommand;
        public IDelegateCommand<UrlInfo> ShowUrlCommand { get; }
        public IDelegateCommand ClosedOrdersCommand => ViewCommands.ClosedOrdersCommand;
        public IDelegateCommand OpenPositionsCommand => ViewCommands.OpenPositionsCommand;
        public IDelegateCommand PendingOrdersCommand => ViewCommands.PendingOrdersCommand;
        public IDelegateCommand<Watchlist> OpenWatchlistCommand { get; }
        public IDelegateCommand OpenPopularMarketsCommand => ViewCommands.OpenPopularMarketsCommand;
        public IDelegateCommand OpenSearchForMarketCommand => ViewCommands.OpenSearchForMarketCommand;
        public IDelegateCommand NewWatchlistCommand { get; }
        public IDelegateCommand OpenDataInspectionCommand => ViewCommands.OpenDataInspectionCommand;
        public IDelegateCommand AddIndicatorCommand { get; }
        public IDelegateCommand AttachedIndicatorsCommand { get; }
        public IDelegateCommand AddTradingSystemCommand { get; }
        public IDelegateCommand AttachedTradingSystemsCommand { get; }
        public IDelegateCommand ActiveTradingSystemsCommand { get; }
        public IDelegateCommand AccountInformationCommand => ViewCommands.AccountInformationCommand;
        public ITerminalAccountCommands AccountCommands { get; }
        public IViewCommands ViewCommands { get; }

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public ToolBarViewModel(IPropertyRegistry propertyRegistry, 
            ITerminalWorkspaceService workspaceService,
            IInteractionService interactionService,
            ISession session, 
            IEventAggregator eventAggregator,
            ITerminalDockingService dockingService,
            ILocalizationRegistry localizationRegistry,
            IViewCommands viewCommands,
            IBrandedApplication application,
            ITerminalAccountCommands accountCommands,
            ITradingAdvisorService tradingAdvisorService,
            IWatchlistService watchlistService,
            IUrlService urlService) : base(localizationRegistry, eventAggregator)
        {
            WorkspaceService = workspaceService;
            DockingService = dockingService;
            InteractionService = interactionService;
            Session = session;
            PropertyRegistry = propertyRegistry;
            Application = application;
            _tradingAdvisorService = tradingAdvisorService;
            _watchlistService = watchlistService;
            UrlService = urlService;
            ViewCommands = viewCommands;
            IsDebugMode = Application.Configuration.IsDebugMode;

            AccountCommands = accountCommands;
            // Gives the account commands object the same account-information command instance that
            // this toolbar exposes.
            AccountCommands.AccountInformationCommand = AccountInformationCommand;

            // If Set runs the callback here, OnIsOneClickModeChanged returns at once, because the
            // field now equals the stored setting.
            IsOneClickTradingMode = PropertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode;

            // Created before any menu initialization, because InitializeMarketsMenu clears or
            // fills this instance.
            WatchlistsMenuItems = new ObservableCollectionEx<MenuItemInfo>();

            // Login-gated commands; UpdateLoginAwareCommands asks them to re-query IsLoggedIn when
            // the session status changes.
            EditSettingsCommand = new DelegateCommandEx(OnEditSettings, () => IsLoggedIn);
            SaveWorkspaceCommand = new DelegateCommandEx(OnSaveWorkspaceExecuted, () => IsLoggedIn).WithAnalytics(new DesktopWorkspacesAnalytics("Save"));
            NewWatchlistCommand = new DelegateCommandEx(OnNewWatchlist, () => IsLoggedIn);

            OpenWatchlistCommand = new DelegateCommandEx<Watchlist>(OnOpenWatchlist);
            // The command can execute only with a non-null URL, and the handler checks for null
            // again.
            ShowUrlCommand = new DelegateCommandEx<UrlInfo>(OnShowUrlCommand, e => e != null);

            // Chart commands have no can-execute condition; at execution time they dereference
            // ActiveChartViewModel and run the matching command on that chart's indicators or
            // trading-systems model.
            AddIndicatorCommand = new DelegateCommandEx(() => ActiveChartViewModel.IndicatorsModel.AddIndicatorCommand.Execute());
            AttachedIndicatorsCommand = new DelegateCommandEx(() => ActiveChartViewModel.IndicatorsModel.AttachedIndicatorsCommand.Execute());
            AddTradingSystemCommand = new DelegateCommandEx(() => ActiveChartViewModel.TradingSystemsModel.AddTradingSystemCommand.Execute());
            AttachedTradingSystemsCommand = new DelegateCommandEx(() => ActiveChartViewModel.TradingSystemsModel.AttachedTradingSystemsCommand.Execute());
            ActiveTradingSystemsCommand = new DelegateCommandEx(OnActiveTradingSystemExecuted, () => IsLoggedIn);

            // When no session is logged in yet, the menus stay empty until a
            // SessionStatusChangedEvent reports LoggedIn.
            if (IsLoggedIn)
            {
                InitializeMarketsMenu();
            }

            // Each handler is delivered on the UI thread, so it can change bound collections and
            // raise notifications directly.
            EventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChanged, ThreadOption.UIThread);
            EventAggregator.GetEvent<WatchlistCollectionChangedEvent>().Subscribe(OnWatchlistCollectionChanged, ThreadOption.UIThread);
            EventAggregator.GetEvent<ActiveViewChangedEvent>().Subscribe(OnActiveViewChanged, ThreadOption.UIThread);
            EventAggregator.GetEvent<LocalizationChangedEvent>().Subscribe(OnLocalizationChange, ThreadOption.UIThread);
            EventAggregator.GetEvent<GlobalSettingsChangedEvent>().Subscribe(OnTradingModeChange, ThreadOption.UIThread);
            EventAggregator.GetEvent<UrlsChangedEvent>().Subscribe(OnUrlsChanged, ThreadOption.UIThread);
        }

        /// <summary>
        /// Removes the event subscriptions listed below, after the base close logic has run.
        /// </summary>
        public override void OnClose()
        {
            base.OnClose();
            EventAggregator.GetEvent<SessionStatusChangedEvent>().Unsubscribe(OnSessionStatusChanged);
            EventAggregator.GetEvent<WatchlistCollectionChangedEvent>().Unsubscribe(OnWatchlistCollectionChanged);
            EventAggregator.GetEvent<ActiveViewChangedEvent>().Unsubscribe(OnActiveViewChanged);
            EventAggregator.GetEvent<LocalizationChangedEvent>().Unsubscribe(OnLocalizationChange);
            EventAggregator.GetEvent<GlobalSettingsChangedEvent>().Unsubscribe(OnTradingModeChange);
        }

        /// <summary>
        /// Rebuilding the menu re-reads the DMA widget URL, which is enumerated in
        /// CreateMarketsCommonMenuItem.
        /// </summary>
        protected virtual void OnUrlsChanged(EventArgs obj)
        {
            InitializeMarketsMenu();
        }

        /// <summary>
        /// Rebuilding re-runs GetString for every header, so menu labels switch to the new
        /// language.
        /// </summary>
        protected virtual void OnLocalizationChange(EventArgs obj)
        {
            InitializeMarketsMenu();
        }

        private void OnShowUrlCommand(UrlInfo url)
        {
            if (url != null)
            {
                InteractionService.ShowUrl(url);
            }
        }

        private void OnNewWatchlist()
        {
            InteractionService.ShowDialog<NamePromptView, CreateWatchlistViewModelBase>();
        }

        /// <summary>
        /// The argument is the Watchlist stored as CommandArgument by CreateWatchListMenuItem; only
        /// its Id is passed to the opened panel through WatchlistState.
        /// </summary>
        private void OnOpenWatchlist(Watchlist o)
        {
            var watchlistState = new WatchlistState
            {
                WatchlistId = o.Id,
            };

            DockingService.OpenView(new PanelInfo(Screens.Watchlist)
            {
                State = watchlistState
            });
        }

        /// <summary>
        /// The dialog receives a method rather than a finished list, so it can build rows from the
        /// current charts whenever it calls it. The start/stop column is shown only when the server
        /// settings allow trading systems.
        /// </summary>
        private void OnActiveTradingSystemExecuted()
        {
            var attachedTradingSystem = new AttachedTradingSystemViewModel(GetAttachedTradingSystemsObjects, LocalizationRegistry, EventAggregator)
            {
                IsStartStopColumnVisible = Session.ServerSettings.AllowTradingSystems
            };

            InteractionService.ShowDialog<AttachedTradingSystemsView>(attachedTradingSystem);
        }

        /// <summary>
        /// The LINQ query is deferred, so the charts are read only when the result is enumerated.
        /// </summary>
        private IEnumerable<AttachedTradingSystemDataRow> GetAttachedTradingSystemsObjects()
        {
            // Each trading system object on a chart from the docking service becomes one row. A
            // chart with no trading systems produces no rows.
            return DockingService.GetCharts()
                .Select(chart => new
                {
                    chart,
                    tradingSystems = chart.Objects.ListAll<TradingSystemObject>()
                })
                .Select(a => new
                {
                    a.chart,
                    a.tradingSystems
                })
                .SelectMany(chart => chart.tradingSystems, (chart, tradingSystem) => new AttachedTradingSystemDataRow(chart.chart, tradingSystem));
        }

        /// <summary>
        /// Runs the global settings' own edit command with a null parameter.
        /// </summary>
        private void OnEditSettings()
        {
            PropertyRegistry.Properties.GlobalSettings.EditCommand.Execute(null);
        }

        /// <summary>
        /// The workspace is saved before the confirmation box is shown.
        /// </summary>
        private void OnSaveWorkspaceExecuted()
        {
            WorkspaceService.SaveCurrent();
            InteractionService.ShowInfoBox(WorkspaceSavedKey);
        }

        private void OnWatchlistCollectionChanged(EventArgs obj)
        {
            InitializeMarketsMenu();
        }

        /// <summary>
        /// IsLoggedIn is announced and the commands are refreshed first, then the menus are rebuilt
        /// on login or the watchlist menu is cleared on logout. Any other status leaves the menus
        /// as they are.
        /// </summary>
        protected virtual void OnSessionStatusChanged(SessionStatusChangedEventArgs obj)
        {
            OnPropertyChanged(nameof(IsLoggedIn));
            UpdateLoginAwareCommands();

            if (obj.NewStatus == SessionStatus.LoggedIn)
            {
                InitializeMarketsMenu();
            }

            if (obj.NewStatus == SessionStatus.LoggedOut)
            {
                WatchlistsMenuItems.Clear();
            }
        }

        /// <summary>
        /// Besides the can-execute refresh, IsTradingModeSwitchingEnabled is announced, because it
        /// depends on both the login state and the trading advisor.
        /// </summary>
        protected virtual void UpdateLoginAwareCommands()
        {
            SaveWorkspaceCommand.RaiseCanExecuteChanged();
            EditSettingsCommand.RaiseCanExecuteChanged();
            NewWatchlistCommand.RaiseCanExecuteChanged();
            ActiveTradingSystemsCommand.RaiseCanExecuteChanged();
            OnPropertyChanged(IsTradingModeSwitchingEnabledPropertyName);
        }

        protected virtual void OnActiveViewChanged(object value)
        {
            // Both names are raised together, because IsChartActive is derived from
            // ActiveChartViewModel.
            OnPropertyChanged(ActiveChartViewModelPropertyName, IsChartActivePropertyName);
        }

        /// <summary>
        /// Runs after the toggle changes. It writes the value into the global settings and
        /// publishes GlobalSettingsChangedEvent. That event returns to OnTradingModeChange, which
        /// finds the two values equal and does nothing, so the exchange stops there.
        /// </summary>
        private void OnIsOneClickModeChanged()
        {
            GlobalSettingsPropertyViewModel globalSettingsVM = PropertyRegistry.Properties.GlobalSettings;

            // Equal values mean the change came from the settings themselves, for example through
            // OnTradingModeChange or the constructor, so there is nothing to write or publish.
            if (globalSettingsVM.IsOneClickTradeMode == _isOneClickTradingMode)
            {
                return;
            }

            // The disclaimer is shown only when switching from confirmed entry to one-click and
            // the settings ask for it. If the user does not accept, the backing field is reset to
            // false directly, so the setter does not fire again. The stored setting then still
            // matches the old value, and Set announces the property after this method returns, so
            // the toggle shows the reset value.
            if (_isOneClickTradingMode && !globalSettingsVM.IsOneClickTradeMode && globalSettingsVM.IsOcoDisclaimer)
            {
                // GetValueOrDefault turns a null dialog result into false, so closing the dialog
                // without an answer counts as not accepting.
                if (!InteractionService.ShowDialog<OneClickOrderDisclaimerView, OneClickOrderDisclaimerViewModel>().GetValueOrDefault())
                {
                    _isOneClickTradingMode = false;
                }
            }

            globalSettingsVM.IsOneClickTradeMode = _isOneClickTradingMode;
            EventAggregator.GetEvent<GlobalSettingsChangedEvent>().Publish(EventArgs.Empty);
        }

        /// <summary>
        /// Pushes a settings change made elsewhere into the toggle. The setter then calls
        /// OnIsOneClickModeChanged, which returns early because the two values already match.
        /// </summary>
        private void OnTradingModeChange(EventArgs obj)
        {
            if (IsOneClickTradingMode != PropertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode)
            {
                IsOneClickTradingMode = PropertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode;
            }
        }

        /// <summary>
        /// Rebuilds both menus from the watchlist service; the session, watchlist, URL and
        /// localization handlers all call it.
        /// </summary>
        private void InitializeMarketsMenu()
        {
            var watchLists = _watchlistService.GetWatchlists();
            // With no watchlists, the watchlist menu is cleared and disabled. MarketsMenuItems
            // holds only the common entries.
            if (watchLists.IsEmpty())
            {
                MarketsMenuItems = new ObservableCollectionEx<MenuItemInfo>(CreateMarketsCommonMenuItem());
                WatchlistsMenuItems.Clear();
                WatchlistsEnabled = false;
                return;
            }

            // System lists come first, then a separator, then user lists, each group sorted by
            // DisplayOrder. For example, system lists A (order 2) and B (order 1) with user list C
            // give B, A, separator, C. Without any system list, all lists are sorted together and
            // no separator is added. ToArray builds the items once, so both menus hold the same
            // instances.
            var submenu = watchLists.Any(e => e.IsSystem)
                              ? CreateWatchListMenuItem(watchLists.Where(e => e.IsSystem))
                                  .Concat(CreateSeparator())
                                  .Concat(CreateWatchListMenuItem(watchLists.Where(e => !e.IsSystem)))
                                  .ToArray()
                              : CreateWatchListMenuItem(watchLists).ToArray();

            // The markets menu is the common entries, a separator, then the watchlist items shared
            // with WatchlistsMenuItems.
            MarketsMenuItems = new ObservableCollectionEx<MenuItemInfo>(CreateMarketsCommonMenuItem().Concat(CreateSeparator()).Concat(submenu));
            WatchlistsMenuItems.Fill(submenu);
            WatchlistsEnabled = true;
        }

        /// <summary>
        /// This is an iterator, so DmaWidgetUrl is fetched only when enumeration passes the first
        /// two items, and again on every enumeration. It yields Popular Markets, Search for Market,
        /// the DMA entry only if a URL exists, a separator, then New Watchlist: four or five items.
        /// </summary>
        private IEnumerable<MenuItemInfo> CreateMarketsCommonMenuItem()
        {
            yield return CreateItem(PopularMarketsHeaderKey, PopularMarketsImageUrl, OpenPopularMarketsCommand, null);
            yield return CreateItem(SearchForMarketHeaderKey, SearchForMarketImageUrl, OpenSearchForMarketCommand, null);

            DmaWidgetUrl = UrlService.GetDmaWidgetUrl();
            if (DmaWidgetUrl != null)
            {
                yield return new MenuItemInfo
                {
                    Name = DmaWidgetUrl.Title,
                    Command = ShowUrlCommand,
                    CommandArgument = DmaWidgetUrl,
                };
            }

            yield return CreateSeparator();
            yield return CreateItem(NewWatchlistHeaderKey, NewWatchlistImageUrl, NewWatchlistCommand, null);
        }

        private IEnumerable<MenuItemInfo> CreateWatchListMenuItem(IEnumerable<Watchlist> lists)
        {
            // Underscores are doubled because WPF reads a single underscore in a header as an
            // access-key marker; a list named "My_List" is passed as "My__List" and displays as
            // "My_List". The last argument uses the raw key and the unescaped name.
            return lists
                .OrderBy(w => w.DisplayOrder)
                .Select(w => new MenuItemInfo(GetString(WatchlistHeaderKey) + @": " + Regex.Replace(w.Name, "_", "__"), OpenWatchlistCommand, w, $"{WatchlistHeaderKey}: " + w.Name));
        }

        /// <summary>
        /// A given name replaces the localized lookup; the key is always used as AutomationId.
        /// </summary>
        protected MenuItemInfo CreateItem(string key, string imageUrl, ICommand command, object argument, string name = null)
        {
            return new MenuItemInfo
            {
                Name = name ?? GetString(key),
                ImageUrl = imageUrl,
                Command = command,
                CommandArgument = argument,
                IsSeparatorVisible = true,
                AutomationId = key
            };
        }

        /// <summary>
        /// Each call returns a new separator item, so the same object never appears twice in a
        /// menu.
        /// </summary>
        protected static MenuItemInfo CreateSeparator()
        {
            return new MenuItemInfo { IsSeparator = true };
        }
    }

    /// <summary>
    /// Panel state sent with the Watchlist view; OnOpenWatchlist sets only WatchlistId.
    /// </summary>
    public class WatchlistState
    {
        public int? WatchlistId { get; set; }
        public bool IsTilesVisible { get; set; }
    }
}
