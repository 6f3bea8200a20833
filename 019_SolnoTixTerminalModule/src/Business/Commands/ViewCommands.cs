/*
 * Exposes the terminal's view commands as delegate commands that open docked panels, show URLs or
 * dialogs, or start an external studio application. Most commands are enabled only while the
 * session status is LoggedIn. Handlers on the Prism event aggregator raise CanExecuteChanged when
 * the session status or URLs change, and raise a property change when server settings change. A
 * status change to LoggedIn can also open Getting Started, as a URL when one is available and
 * otherwise as a dialog. OnClose detaches these handlers.
 */
using System;
using System.Linq;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.ViewModels;
using SolnoTix.Controls;
using SolnoTix.Services;
using SolnoTix.Services.Analytics;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Events;
using SolnoTix.Services.Info;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Settings;
using SolnoTix.TerminalModule.Business.Analytics;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest;
using SolnoTix.TerminalModule.ViewModels.Dialogs.GettingStarted;
using SolnoTix.TerminalModule.ViewModels.Lists;
using SolnoTix.TerminalModule.ViewModels.Lists.Markets.SearchForMarket;
using SolnoTix.TerminalModule.ViewModels.Lists.SearchForMarket;
using SolnoTix.TerminalModule.Views.Docking;
using SolnoTix.TerminalModule.Views.Dialogs.BackTest;
using SolnoTix.TerminalModule.Views.Dialogs.GettingStarted;
using Prism.Events;
using SolnoTix.Services.SessionManagement;

namespace SolnoTix.TerminalModule.Business.Commands
{
    public class ViewCommands : ViewModelBase, IViewCommands
    {
        /// <summary>
        /// Opens panels either by view type or by a PanelInfo carrying state, and is searched for
        /// open SearchForMarket models.
        /// </summary>
        private readonly ITerminalDockingService _dockingService;
        private readonly ISession _session;
        private readonly GALVENO.UI.Interfaces.IInteractionService _interactionService;
        private readonly IBrandedApplication _application;
        private readonly ILogger _logger;
        private readonly IPropertyRegistry _propertyRegistry;
        /// <summary>
        /// Source of the research, forum and Getting Started URLs; the URL commands query it
        /// lazily, both in CanExecute and on execution.
        /// </summary>
        private readonly IUrlService _urlService;

        /// <summary>
        /// Fixed embed address opened by the insider command; it comes from no server setting and
        /// not from the URL service.
        /// </summary>
        private const string CalleriaInsiderUrl =
            "https://embed.insider.thomsoncalleria.com/kwf/widget/caas/cid/CALLERIA_CID_PLACEHOLDER/instanceid/CALLERIA_INSTANCE_ID_PLACEHOLDER/theme/CyvaVia/layout/playlist-horizontal/showPlaylist/true/features/all/autoplay/false/showCaptions/true/displayCaptions/false/showFullScreen/true/showQuality/true/loadControls/false/autohideControls/true";

        #region Properties

        /// <summary>
        /// Each command is created once in the constructor and never replaced, which lets
        /// UpdateLoginAwareCommands re-raise CanExecuteChanged on the same instances.
        /// </summary>
        public GALVENO.UI.Interfaces.IDelegateCommand ExcelBackTestCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand TechnicalCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand FundamentalCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand CalleriaInsiderCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand EconomicCalendarCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand AlertsActivityCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand TradingActivityCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand AlertListCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand OpenTradingSystemAlertsCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand OpenSearchForMarketCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand OpenDataInspectionCommand { get; private set; }
        /// <summary>
        /// Takes the view type as its argument, but its CanExecute ignores that argument and checks
        /// only the login state.
        /// </summary>
        public GALVENO.UI.Interfaces.IDelegateCommand<ViewType> ShowPanelCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand ShowNewsCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand TradeHistoryCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand ClosedOrdersCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand OpenPositionsCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand PendingOrdersCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand OpenPopularMarketsCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand AccountInformationCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand DevStudioCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand ManageWorkspacesCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand OpenProfileManagerCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand OpenPriceReportCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand TechnicalSupportForumsCommand { get; private set; }
        public GALVENO.UI.Interfaces.IDelegateCommand GettingStartedCommand { get; private set; }
        /// <summary>
        /// Drives most CanExecute checks here; only the LoggedIn status counts as logged in.
        /// </summary>
        public bool IsLoggedIn => _session.Status == SessionStatus.LoggedIn;
        /// <summary>
        /// True if either Getting Started form exists. For example, GettingStartedForex false with
        /// a non-empty GettingStartedUrl gives true, and both missing gives false.
        /// OnServerSettingsChanged re-raises this property.
        /// </summary>
        public bool IsGettingStartedVisible => IsGettingStartedDialogAvailable || IsGettingStartedUrlAvailable;
        /// <summary>
        /// Comparing with true turns a null ServerSettings or a null flag into false instead of an
        /// exception.
        /// </summary>
        private bool IsGettingStartedDialogAvailable => _session?.ServerSettings?.GettingStartedForex == true;
        private bool IsGettingStartedUrlAvailable => !string.IsNullOrEmpty(_session?.ServerSettings?.Urls?.GettingStartedUrl);
        /// <summary>
        /// On login the URL opens automatically only while the global Initially setting is set.
        /// </summary>
        private bool ShowGettingStartedUrlOnLogin => IsGettingStartedUrlAvailable && _propertyRegistry.Properties.GlobalSettings.Initially;
        /// <summary>
        /// On login the dialog opens unless the user's DontShowGettingStartedForex setting is on.
        /// </summary>
        private bool ShowGettingStartedDialogOnLogin => IsGettingStartedDialogAvailable && !_propertyRegistry.Properties.MiscellaneousProperties.DontShowGettingStartedForex;

        /// <summary>
        /// Reads the link and title from the server's economic calendar data;
        /// CanEconomicCalendarCommand gates this on login and on the calendar being enabled.
        /// </summary>
        private void OnEconomicCalendarCommand()
        {
            _interactionService.ShowUrl(_session.ServerSettings.EconomicCalendar.Data.Link,
                _session.ServerSettings.EconomicCalendar.Data.Title, false, true);
        }

        #endregion

        /// <summary>
        /// Builds every command: the panel, research and dialog commands are enabled while logged
        /// in, the back tester and the studio always; the three events that OnClose unsubscribes
        /// keep them up to date.
        /// </summary>
        public ViewCommands(ITerminalDockingService dockingService,
            ISession session,
            GALVENO.UI.Interfaces.IInteractionService interactionService,
            IBrandedApplication application,
            ILogger logger,
            IPropertyRegistry propertyRegistry,
            IUrlService urlService,
            ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator)
        {
            _dockingService = dockingService;
            _session = session;
            _interactionService = interactionService;
            _application = application;
            _logger = logger;
            _propertyRegistry = propertyRegistry;
            _urlService = urlService;

            // No CanExecute is given, so the back tester stays available when logged out; the same
            // holds for DevStudioCommand.
            ExcelBackTestCommand = new DelegateCommandEx(OnExcelBackTestCommand);
            // The lambda defers HasTechnicalUrl to each CanExecute check, and the label tags the
            // command's analytics.
            TechnicalCommand = CreateAnalyticsUrlCommand(_urlService.GetTechnicalUrl, () => _urlService.HasTechnicalUrl, "Technical Analysis");
            FundamentalCommand = CreateAnalyticsUrlCommand(_urlService.GetFundamentalUrl, () => _urlService.HasFundamentalUrl, "Fundamental Research");
            CalleriaInsiderCommand = new DelegateCommandEx(OnCalleriaInsiderCommand, CanOnLogin);
            EconomicCalendarCommand = new DelegateCommandEx(OnEconomicCalendarCommand, CanEconomicCalendarCommand);
            AlertsActivityCommand = CreatePanelCommand(TerminalViews.AlertsActivity);
            TradingActivityCommand = CreatePanelCommand(TerminalViews.TradingActivity);
            AlertListCommand = CreatePanelCommand(TerminalViews.AlertList);
            OpenTradingSystemAlertsCommand = CreatePanelCommand(TerminalViews.TradingSystemAlertsActivity);
            // Built by hand rather than with CreatePanelCommand because, after opening, it must
            // also focus the SearchForMarket model.
            OpenSearchForMarketCommand = new DelegateCommandEx(OnOpenSearchForMarketCommand, CanOnLogin);
            OpenDataInspectionCommand = CreatePanelCommand(CommonViews.DataInspection);
            ShowPanelCommand = new DelegateCommandEx<ViewType>(ShowPanel, viewType => CanOnLogin());
            ShowNewsCommand = new DelegateCommandEx(OnNewsCommand, CanOnLogin);
            TradeHistoryCommand = CreatePanelCommand(TerminalViews.ClosedPositions);
            ClosedOrdersCommand = CreatePanelCommand(TerminalViews.ClosedOrders);
            OpenPositionsCommand = CreatePanelCommand(TerminalViews.OpenPositions);
            PendingOrdersCommand = CreatePanelCommand(TerminalViews.PendingOrders);
            // Needs a state object for the search panel, which CreatePanelCommand cannot pass.
            OpenPopularMarketsCommand = new DelegateCommandEx(OnOpenPopularMarketsCommand, CanOnLogin);
            AccountInformationCommand = new DelegateCommandEx(OnAccountInformationCommand, CanOnLogin);
            DevStudioCommand = new DelegateCommandEx(OnDevStudioCommand);
            ManageWorkspacesCommand = CreatePanelCommand(TerminalViews.ManageWorkspaceList);
            OpenProfileManagerCommand = CreatePanelCommand(TerminalViews.ProfileManager);
            OpenPriceReportCommand = CreatePanelCommand(TerminalViews.PriceReport);
            // Of the URL commands, only this one is refreshed by OnUrlsChanged as well as by login
            // changes.
            TechnicalSupportForumsCommand = CreateUrlCommand(_urlService.GetTechnicalSupportForumUrl, () => _urlService.HasTechnicalSupportForumUrl);
            // Enabled whenever logged in, independent of IsGettingStartedVisible, which is a
            // separate property.
            GettingStartedCommand = new DelegateCommandEx(OnGettingStartedCommand, CanOnLogin);

            // UIThread delivery lets the handlers raise CanExecuteChanged and PropertyChanged on
            // the UI thread.
            EventAggregator.GetEvent<UrlsChangedEvent>().Subscribe(OnUrlsChanged, ThreadOption.UIThread);
            EventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChanged, ThreadOption.UIThread);
            EventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerSettingsChanged, ThreadOption.UIThread);
        }

        /// <summary>
        /// Removes the three handlers subscribed in the constructor after the base close has run.
        /// </summary>
        public override void OnClose()
        {
            base.OnClose();
            EventAggregator.GetEvent<UrlsChangedEvent>().Unsubscribe(OnUrlsChanged);
            EventAggregator.GetEvent<SessionStatusChangedEvent>().Unsubscribe(OnSessionStatusChanged);
            EventAggregator.GetEvent<ServerSettingsChangedEvent>().Unsubscribe(OnServerSettingsChanged);
        }

        private void OnExcelBackTestCommand()
        {
            _interactionService.ShowDialog<BackTestView, BackTestViewModel>();
        }

        private void OnAccountInformationCommand()
        {
            // With no active account the type falls back to Undefined, which opens the ordinary
            // account details panel rather than the advisor one.
            ClientType clientType = _session.ActiveClientAccount?.ClientType ?? ClientType.Undefined;
            ShowPanel(clientType == ClientType.TradingAdvisor ? TerminalViews.AdvisorAccountDetails : TerminalViews.AccountDetails);
        }

        /// <summary>
        /// Builds the launch info from a fixed executable name and the studio key for the branded
        /// application's broker.
        /// </summary>
        private void OnDevStudioCommand()
        {
            ApplicationInfo appInfo = new ApplicationInfo("CydaFen.Shell.exe", ApplicationKeyFactory.GetStudioAppKey(_application.Broker));
            // A failed start is logged with the app info and the exception, then reported in an
            // info box; the exception is not rethrown.
            try
            {
                _interactionService.StartApp(appInfo);
            }
            catch (Exception e)
            {
                _logger.Warning("Error start app {0} \n Error:{1}", appInfo, e);
                _interactionService.ShowInfoBox("ViewCommands_Error_StartDevStudio", e.Message);
            }
        }

        private void OnOpenSearchForMarketCommand()
        {
            _dockingService.OpenView(new GALVENO.UI.Interfaces.PanelInfo(TerminalViews.SearchForMarket));
            // FirstOrDefault with ?. leaves focus unchanged when no SearchForMarket model is found
            // after opening.
            _dockingService.FindModels<SearchForMarketViewModel>().FirstOrDefault()?.SetFocus();
        }

        /// <summary>
        /// The argument is unused; a URL change can alter HasTechnicalSupportForumUrl.
        /// </summary>
        private void OnUrlsChanged(EventArgs obj)
        {
            TechnicalSupportForumsCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Server settings decide both Getting Started forms, so bindings must re-read
        /// IsGettingStartedVisible.
        /// </summary>
        private void OnServerSettingsChanged(IServerSettings serverSettings)
        {
            OnPropertyChanged(nameof(IsGettingStartedVisible));
        }

        /// <summary>
        /// Command states are refreshed on every status change, logout included, before the early
        /// return for any status other than LoggedIn.
        /// </summary>
        private void OnSessionStatusChanged(SessionStatusChangedEventArgs args)
        {
            UpdateLoginAwareCommands();

            if (args.NewStatus != SessionStatus.LoggedIn)
            {
                return;
            }

            // Getting Started opens automatically only when a status change reaches LoggedIn
            // and one of the on-login conditions holds.
            if (ShowGettingStartedUrlOnLogin || ShowGettingStartedDialogOnLogin)
            {
                ShowGettingStarted(true);
            }
        }

        private void OnOpenPopularMarketsCommand()
        {
            // The search panel opens in its popular-markets state, built from the current server
            // settings.
            ShowPanel(TerminalViews.SearchForMarket, SearchForMarketState.CreatePopularMarkets(_session.ServerSettings));
        }

        private void OnNewsCommand()
        {
            // A new NewsListViewModelState is passed on each call.
            ShowPanel(TerminalViews.News, new NewsListViewModelState());
        }

        private void OnCalleriaInsiderCommand()
        {
            _interactionService.ShowUrl(CalleriaInsiderUrl, "Calleria Insider");
        }

        private void OnGettingStartedCommand()
        {
            ShowGettingStarted(false);
        }

        /// <summary>
        /// The URL takes precedence over the dialog. On login (true) with a URL available but
        /// Initially off, nothing opens and the dialog is not tried either. From the command
        /// (false), the URL always opens. Without a URL the dialog opens, and Initialize tells it
        /// whether this is the first showing. On the login path the dialog branch is reached only
        /// when ShowGettingStartedDialogOnLogin held.
        /// </summary>
        private void ShowGettingStarted(bool isShownFirstTime)
        {
            if (IsGettingStartedUrlAvailable)
            {
                if (!isShownFirstTime || ShowGettingStartedUrlOnLogin)
                {
                    _interactionService.ShowUrl(_urlService.GetGettingStartedUrl());
                }

                return;
            }

            _interactionService.ShowDialog<GettingStartedView, GettingStartedViewModel>(m => m.Initialize(isShownFirstTime));
        }

        /// <summary>
        /// Panel commands default to the login check and no analytics.
        /// </summary>
        private GALVENO.UI.Interfaces.IDelegateCommand CreatePanelCommand(ViewType viewType, GALVENO.UI.Interfaces.IAnalytics analytics = null)
        {
            return CreatePanelCommand(viewType, CanOnLogin, analytics);
        }

        private GALVENO.UI.Interfaces.IDelegateCommand CreatePanelCommand(ViewType viewType, Func<bool> canExecuteMethod, GALVENO.UI.Interfaces.IAnalytics analytics)
        {
            // Action records "ShowPanel " followed by the view type's string form; the lambda
            // captures viewType, so each command opens its own view.
            var command = new DelegateCommandEx(() => ShowPanel(viewType), canExecuteMethod) { Action = "ShowPanel " + viewType };
            if (analytics != null) command.WithAnalytics(analytics);
            return command;
        }

        /// <summary>
        /// &amp;&amp; short-circuits, so ServerSettings is not read while logged out.
        /// </summary>
        private bool CanEconomicCalendarCommand()
        {
            return IsLoggedIn && _session.ServerSettings.IsEconomicCalendarEnabled;
        }

        private bool CanOnLogin()
        {
            return IsLoggedIn;
        }

        /// <summary>
        /// getUrl runs only when the command executes, so the URL is taken at that moment rather
        /// than at construction.
        /// </summary>
        private GALVENO.UI.Interfaces.IDelegateCommand CreateUrlCommand(Func<IxneDor.Core.UrlInfo> getUrl, Func<bool> hasUrl)
        {
            return new DelegateCommandEx(() => OnResearchUrl(getUrl), () => IsLoggedIn && hasUrl());
        }

        /// <summary>
        /// Same as CreateUrlCommand, plus ResearchMenuAnalytics with the given label.
        /// </summary>
        private GALVENO.UI.Interfaces.IDelegateCommand CreateAnalyticsUrlCommand(Func<IxneDor.Core.UrlInfo> getUrl, Func<bool> hasUrl, string label)
        {
            return new DelegateCommandEx(() => OnResearchUrl(getUrl), () => IsLoggedIn && hasUrl())
                .WithAnalytics(new ResearchMenuAnalytics(label));
        }

        private void OnResearchUrl(Func<IxneDor.Core.UrlInfo> getUrl)
        {
            _interactionService.ShowUrl(getUrl());
        }

        /// <summary>
        /// Guid.Empty is passed as the panel id together with the initial state object.
        /// </summary>
        private void ShowPanel(ViewType type, object state)
        {
            _dockingService.OpenView(new GALVENO.UI.Interfaces.PanelInfo(type, Guid.Empty, state));
        }

        /// <summary>
        /// Opens by type alone, with no state and no id.
        /// </summary>
        private void ShowPanel(ViewType type)
        {
            _dockingService.OpenView(type);
        }

        /// <summary>
        /// We need this method because we initialise login aware commands in ctor 
        /// so they won't be refreshed when log-in event is available
        /// </summary>
        private void UpdateLoginAwareCommands()
        {
            TechnicalCommand.RaiseCanExecuteChanged();
            FundamentalCommand.RaiseCanExecuteChanged();
            CalleriaInsiderCommand.RaiseCanExecuteChanged();
            EconomicCalendarCommand.RaiseCanExecuteChanged();
            AlertsActivityCommand.RaiseCanExecuteChanged();
            TradingActivityCommand.RaiseCanExecuteChanged();
            AlertListCommand.RaiseCanExecuteChanged();
            OpenTradingSystemAlertsCommand.RaiseCanExecuteChanged();
            OpenSearchForMarketCommand.RaiseCanExecuteChanged();
            OpenDataInspectionCommand.RaiseCanExecuteChanged();
            ShowPanelCommand.RaiseCanExecuteChanged();
            ShowNewsCommand.RaiseCanExecuteChanged();
            TradeHistoryCommand.RaiseCanExecuteChanged();
            ClosedOrdersCommand.RaiseCanExecuteChanged();
            OpenPositionsCommand.RaiseCanExecuteChanged();
            PendingOrdersCommand.RaiseCanExecuteChanged();
            OpenPopularMarketsCommand.RaiseCanExecuteChanged();
            AccountInformationCommand.RaiseCanExecuteChanged();
            ManageWorkspacesCommand.RaiseCanExecuteChanged();
            OpenProfileManagerCommand.RaiseCanExecuteChanged();
            OpenPriceReportCommand.RaiseCanExecuteChanged();
            TechnicalSupportForumsCommand.RaiseCanExecuteChanged();
            GettingStartedCommand.RaiseCanExecuteChanged();
        }
    }
}
