/*
 * Backs the main window: it keeps the title, the trading account selector, the main menu region
 * and the close decision in step with the session. The constructor subscribes to session status,
 * localization and server settings events on the UI thread, so every handler may safely touch
 * bound properties and regions. The title is recomputed on each session or localization change,
 * and once at construction so it is valid before any event arrives. A session status change swaps
 * in an offline or online account selector. A localization change rebuilds the menu view.
 */
using System;
using System.Linq;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using GALVENO.Services.Time;
using GALVENO.UI.Core;
using GALVENO.UI.ViewModels;
using SolnoTix.Services;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Performance.Counters;
using SolnoTix.Services.Server;
using SolnoTix.Services.SessionManagement;
using SolnoTix.Services.Settings;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Constants;
using SolnoTix.TerminalModule.ViewModels.TradingAccountSelector;
using SolnoTix.TerminalModule.Views;
using Prism.Events;
using Prism.Regions;

namespace SolnoTix.TerminalModule.ViewModels
{
    public class ShellViewModel : ViewModelBase
    {
        private string _title = string.Empty;
        private readonly ILocalizationRegistry _localizationRegistry;
        private readonly ISession _session;
        private readonly IServerRegistry _serverRegistry;
        private readonly IRegionManager _regionManager;
        /// <summary>
        /// Called once per localization change to get the view that is placed into the main menu
        /// region.
        /// </summary>
        private readonly Func<MainMenuView> _getMainMenuView;
        private readonly IBrandedApplication _application;
        private readonly IEventAggregator _eventAggregator;
        private readonly ILoginFlowManager _loginFlowManager;
        private readonly IPerformanceService _performanceService;
        private readonly ITimeService _timeService;
        private readonly Func<G2TradingAccountSelector> _getG2TradingAccountSelector;
        private readonly Func<TradingAccountSelectorBase> _getTradingAccountSelectorBase;
        /// <summary>
        /// Null until the first LoggedIn or LoggedOut status change; only SetTradingAccountSelector
        /// assigns it.
        /// </summary>
        private ITradingAccountSelector _tradingAccountSelector;

        public ShellViewModel(IEventAggregator eventAggregator, ILocalizationRegistry localizationRegistry, ISession session, IServerRegistry serverRegistry,
            IRegionManager regionManager, Func<MainMenuView> getMainMenuView, IBrandedApplication application, ITerminalAccountCommands accountCommands,
            Func<G2TradingAccountSelector> getG2TradingAccountSelector, Func<TradingAccountSelectorBase> getTradingAccountSelectorBase, 
            ILoginFlowManager loginFlowManager, IPerformanceService performanceService, ITimeService timeService)
            : base(localizationRegistry, eventAggregator)
        {
            _localizationRegistry = localizationRegistry;
            _session = session;
            _serverRegistry = serverRegistry;
            _regionManager = regionManager;
            _getMainMenuView = getMainMenuView;
            _application = application;
            AccountCommands = accountCommands;
            _getG2TradingAccountSelector = getG2TradingAccountSelector;
            _getTradingAccountSelectorBase = getTradingAccountSelectorBase;
            _eventAggregator = eventAggregator;
            _loginFlowManager = loginFlowManager;
            _performanceService = performanceService;
            _timeService = timeService;

            _eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChanged, ThreadOption.UIThread);
            _eventAggregator.GetEvent<LocalizationChangedEvent>().Subscribe(OnLocalizationChange, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerSettingsChanged, ThreadOption.UIThread);

            UpdateTitle();
        }

        public ITradingAccountSelector TradingAccountSelector
        {
            get { return _tradingAccountSelector; }
            private set { Set(ref _tradingAccountSelector, value, () => TradingAccountSelector); }
        }

        public ITerminalAccountCommands AccountCommands { get; private set; }

        private string _accountName;
        public string AccountName
        {
            get { return _accountName; }
            set { Set(ref _accountName, value, () => AccountName); }
        }

        public string Title
        {
            get { return _title; }
            private set { Set(ref _title, value, () => Title); }
        }

        public bool IsLoggedIn
        {
            // Read from the session on each access rather than cached.
            get { return _session.Status == SessionStatus.LoggedIn; }
        }

        public bool IsToolBarVisible
        {
            // False when the server settings are null or the flag is unset;
            // OnServerSettingsChanged raises the change notice for bindings.
            get { return _session.ServerSettings?.ShowAtProShortcut ?? false; }
        }

        public void OnClosed()
        {
            Logger.Info("Shell closed");
        }

        /// <summary>
        /// Returns true to cancel the close. LoggedOut gives false; LoggedIn gives false only if
        /// Logout(false) returns true; any other status cancels. Short-circuiting means Logout runs
        /// only when logged in.
        /// </summary>
        public bool OnClosing()
        {
            Logger.Info("Closing shell");
            var cancel = !(_session.Status == SessionStatus.LoggedOut || (_session.Status == SessionStatus.LoggedIn 
                && _loginFlowManager.Logout(false)));
            Logger.Info($"Closing shell [cancelled={cancel}]"); 
            return cancel;
        }

        /// <summary>
        /// Static so the title can be built without an instance. Logged in and not in debug mode
        /// gives configured title + " - " + LogOnUserName + " " + the client account's logon name
        /// passed through StringUtility.WrapWithBrackets. Debug mode puts the translated current
        /// server name between two dashes instead of the single " - ". Any other status gives the
        /// configured title alone.
        /// </summary>
        public static string GetApplicationTitle(IServerRegistry serverRegistry, ISession sessionManager, ILocalizationRegistry localizationRegistry, 
            IBrandedApplication application)
        {
            if (sessionManager.Status == SessionStatus.LoggedIn)
            {
                return application.Configuration.Title + (application.Configuration.IsDebugMode 
                    ? " - " + LocalizationRegistryHelper.GetString(localizationRegistry, serverRegistry.CurrentServer.TranslationKey) + " - "
                    : " - ")
                    + sessionManager.LogOnUserName + " " + StringUtility.WrapWithBrackets(sessionManager.LogonClientAccount.LogonUserName);
            }

            return application.Configuration.Title;
        }

        public override void OnLoad()
        {
            base.OnLoad();
            // Time since CommonBootstrapper.StartDateTime, measured with the time service; the
            // cast to long drops fractional milliseconds. For example, 2.5 s elapsed gives 2500.
            var totalMsWorkTime = (long)(_timeService.Now - CommonBootstrapper.StartDateTime).TotalMilliseconds;
            _performanceService.AddHit(PerformanceCounterType.Actions, EventActions.LaunchApplication, null, totalMsWorkTime);
        }

        private void OnLocalizationChange(EventArgs obj)
        {
            UpdateTitle();
            var menuRegion = _regionManager.Regions[RegionNames.MainMenuRegion];
            // ToArray copies the view list first, so removing views does not change the collection
            // while it is enumerated.
            foreach (var view in menuRegion.Views.ToArray()) menuRegion.Remove(view);
            // The region is emptied before the add, so it ends with exactly one menu view built
            // under the new language.
            menuRegion.Add(_getMainMenuView(), RegionNames.MainMenuRegion);
        }

        private void OnSessionStatusChanged(SessionStatusChangedEventArgs args)
        {
            UpdateTitle();

            // Statuses other than LoggedOut and LoggedIn only refresh the title and keep the
            // current selector.
            if (args.NewStatus == SessionStatus.LoggedOut)
            {
                SetTradingAccountSelector(new OfflineTradingAccountSelector(_session, _eventAggregator));
            }
            else if (args.NewStatus == SessionStatus.LoggedIn)
            {
                SetTradingAccountSelector(GetTradingAccountSelector());
            }
        }

        protected void OnServerSettingsChanged(IServerSettings serverSettings)
        {
            // The settings argument is unused; the getter reads the session's settings afresh.
            OnPropertyChanged(IsToolBarVisibleName);
        }

        /// <summary>
        /// Must equal the IsToolBarVisible property name, or bindings will not refresh.
        /// </summary>
        private const string IsToolBarVisibleName = "IsToolBarVisible";

        private void UpdateTitle()
        {
            Title = GetApplicationTitle(_serverRegistry, _session, _localizationRegistry, _application);
        }

        private void SetTradingAccountSelector(ITradingAccountSelector selector)
        {
            // The property is assigned before Init, so it already holds the new selector while
            // Init runs.
            TradingAccountSelector = selector;
            TradingAccountSelector.Init();
        }

        private TradingAccountSelectorBase GetTradingAccountSelector()
        {
            // Single client accounts get the base selector; multiple client accounts get the
            // G2TradingAccountSelector.
            if (!_session.ActiveClientAccount.IsMultipleClientAccount)
            {
                return _getTradingAccountSelectorBase();
            }

            return _getG2TradingAccountSelector();
        }
    }
}
