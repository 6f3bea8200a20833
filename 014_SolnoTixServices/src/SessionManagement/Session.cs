/*
 * Session keeps the login's state (status, session id, user names, logon and active client
 * accounts, active trading account and server settings) behind private setters, and its nested
 * SessionManager is the only code here that writes them. Login stores the user name and session
 * id, then moves the status to LoginInProgress, which loads the persisted state table. Setting
 * LogonClientAccount then picks a default trading account from that table and the server settings,
 * so both must already be in place. ApplyServerSettings merges saved user pairs over the server
 * pairs before publishing new settings. Status, account and settings changes each publish an event
 * through the event aggregator, and Reset clears everything back to LoggedOut.
 */
using System.Diagnostics.CodeAnalysis;
using SolnoTix.Services.Interfaces;
using IxneDor;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.Services.CiPrism;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Events;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.Settings;
using Prism.Events;
using System;
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using SolnoTix.TerminalModule.Business.Services.DataObjects;

namespace SolnoTix.Services.SessionManagement
{
    /// <summary>
    /// Consumers get a read-only view, because every setter is private and only the nested
    /// SessionManager can change the values.
    /// </summary>
    public class Session : ISession
    {
        /// <summary>
        /// Fallback client account id, returned by ClientAccountId only while no active client
        /// account is set.
        /// </summary>
        private int _clientAccountId;
        
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public class SessionManager : Interfaces.ISessionManager, SolnoTix.Services.ISessionManager
        {
            private readonly ILocalizationRegistry _localizationService;
            private readonly ITradingApiService _tradingApiService;
            private readonly ISettingsService _settingsService;
            /// <summary>
            /// Session whose private setters this manager fills.
            /// </summary>
            private readonly Session _holder;              
            private readonly ILogger _logger;
            private readonly Func<IChangeClientAccountFlowManager> _getIChangeClientAccountFlowManager;
            private readonly TradingAccountChangingEvent _tradingAccountChangingEvent;
            private readonly SessionStatusChangedEvent _sessionStatusChangedEvent;
            private readonly IServerRegistry _serverRegistry;
            /// <summary>
            /// Created on first use through the ChangeClientAccountFlowManager property and reused
            /// after that.
            /// </summary>
            private IChangeClientAccountFlowManager _changeClientAccountFlowManager;
            /// <summary>
            /// Persisted state table. It is null until the status reaches LoginInProgress and again
            /// after Reset, which is why writes to State are guarded.
            /// </summary>
            private SerializableHashtable _state;
            /// <summary>
            /// Loaded from settings at construction and saved on every assignment; these pairs take
            /// precedence over server pairs in ApplyServerSettings.
            /// </summary>
            private NameStringValuePair[] _userKvp;

            protected IInteractionService InteractionService { get; }

            protected IEventAggregator EventAggregator { get; }

            private AccountInformationResponseDTO ActiveClientAccount
            {
                get => _holder.ActiveClientAccount;
                set => _holder.ActiveClientAccount = value;
            }

            private TradingAccountDTO ActiveTradingAccount
            {
                set => _holder.ActiveTradingAccount = value;
            }

            /// <summary>
            /// Setting the logon name also resets UserName, which SetActiveClientAccount may later
            /// replace with a linked client's logon name.
            /// </summary>
            private string LogOnUserName
            {
                get => _holder.LogOnUserName;
                set
                {
                    _holder.LogOnUserName = value;
                    _holder.UserName = value;
                }
            }

            private IChangeClientAccountFlowManager ChangeClientAccountFlowManager => _changeClientAccountFlowManager ??
                                                                                      (_changeClientAccountFlowManager = _getIChangeClientAccountFlowManager());

            public void SetClientAccountId(int id) => _holder.ClientAccountId = id;

            public IDictionary State => _state;

            public SessionStatus Status
            {
                private get => _holder.Status; 

                set
                {
                    // Assigning the current status returns early, so no event and no log entry are
                    // produced.
                    if (_holder.Status == value) return;
                    // The args capture the old status before the holder is overwritten.
                    var args = new SessionStatusChangedEventArgs(_holder.Status, value);
                    _holder.Status = value;

                    switch (value)
                    {
                        case SessionStatus.LoginInProgress:
                            // Loads the persisted table, or starts an empty one when none is
                            // saved, so State is usable for the default trading account lookup.
                            _state = _settingsService.LoadData<SerializableHashtable>(SettingsDataType.SessionState) ?? new SerializableHashtable();
                            break;
                        case SessionStatus.LogoutInProgress:
                            // Writes the table back before logout completes; entering LoggedOut
                            // saves nothing.
                            SaveState();
                            break;
                        case SessionStatus.LoggedOut:
                        case SessionStatus.LoggedIn:
                            break;
                        default:
                            // A status outside the four handled ones throws here, before the event
                            // is published.
                            throw new ArgumentOutOfRangeException(nameof(value));
                    }

                    _sessionStatusChangedEvent.Publish(args);

                    // ReSharper disable once ExplicitCallerInfoArgument
                    _logger.Info("Session status changed {0}", _holder.Status);
                }
            }

            public AccountInformationResponseDTO LogonClientAccount
            {
                private get => _holder.LogonClientAccount;
                set
                {
                    // Also makes the logon account the active client account, selects its default
                    // trading account as a login-time switch with no busy dialog, and re-evaluates
                    // AllowTradingSystems.
                    _holder.LogonClientAccount = value;
                    ActiveClientAccount = value;

                    SetActiveTradingAccount(GetDefaultTradingAccount(), onLogin: true);
                    SetAllowTradingSystems();
                }
            }

            private IServerSettings ServerSettings
            {
                set
                {
                    // Write-only: each assignment recomputes AllowTradingSystems against the
                    // current logon account, then publishes the settings, including null from
                    // Reset.
                    _holder.ServerSettings = value;
                    SetAllowTradingSystems();
                    EventAggregator.GetEvent<ServerSettingsChangedEvent>().Publish(_holder.ServerSettings);
                }
            }

            public NameStringValuePair[] UserKvp
            {
                get => _userKvp;
                set
                {
                    _userKvp = value;
                    // Persists immediately, including a null array.
                    _settingsService.SaveData(SettingsDataType.UserKvp, _userKvp);
                }
            }

            public void Login(string userName, string sessionId)
            {
                // Name and session id are stored before the status change, so LoginInProgress
                // subscribers can already read them.
                LogOnUserName = userName;
                _holder.SessionId = sessionId;
                Status = SessionStatus.LoginInProgress;
            }

            public void SetUserType(AuthenticationUserType userType) => _holder.UserType = userType;

            /// <summary>
            /// Kept only in this manager, not on Session.
            /// </summary>
            private string _password;

            string SolnoTix.Services.ISessionManager.SessionId { get => _holder.SessionId; set => _holder.SessionId = value; }

            string SolnoTix.Services.ISessionManager.LogonUserName { get => LogOnUserName; set => LogOnUserName = value; }

            string SolnoTix.Services.ISessionManager.UserName { get => _holder.UserName; set => _holder.UserName = value; }

            string SolnoTix.Services.ISessionManager.Password { get => _password; set => _password = value; }

            SessionStatus SolnoTix.Services.ISessionManager.Status { get => _holder.Status; set => Status = value; }

            int? SolnoTix.Services.ISessionManager.TradingAccountId => _holder.TradingAccountId;

            AccountInformationResponseDTO SolnoTix.Services.ISessionManager.ActiveClientAccount => ActiveClientAccount;

            AccountInformationResponseDTO SolnoTix.Services.ISessionManager.LogonClientAccount { get => LogonClientAccount; set => LogonClientAccount = value; }

            TradingAccountDTO SolnoTix.Services.ISessionManager.ActiveTradingAccount => _holder.ActiveTradingAccount;

            IServerSettings SolnoTix.Services.ISessionManager.ServerSettings => _holder.ServerSettings;

            /// <summary>
            /// Interface pairs are copied into NameStringValuePair instances; null stays null and
            /// is still saved through UserKvp.
            /// </summary>
            INameValuePair<string>[] SolnoTix.Services.ISessionManager.UserKvp { get => UserKvp; set => UserKvp = value?.Select(e => new NameStringValuePair(e.Name, e.Value)).ToArray(); }

            bool SolnoTix.Services.ISessionManager.IsTradingAdvisorAccount => _holder.IsTradingAdvisorAccount;

            int SolnoTix.Services.ISessionManager.GetAccountId(ApiMarketInformationDTO market) => _holder.GetAccountId(market);

            void SolnoTix.Services.ISessionManager.SetActiveTradingAccount(TradingAccountDTO account, bool onLogin) => SetActiveTradingAccount(account, onLogin);

            public SessionManager(
                IEventAggregator eventAggregator, 
                ILogger logger,
                IInteractionService interactionService,
                Func<IChangeClientAccountFlowManager> getIChangeClientAccountFlowManager,
                ISession session,
                ISettingsService settingsService,
                ITradingApiService tradingApiService,
                ILocalizationRegistry localizationService,
                IServerRegistry serverRegistry)
            {
                InteractionService = interactionService;
                EventAggregator = eventAggregator;
                _tradingAccountChangingEvent = EventAggregator.GetEvent<TradingAccountChangingEvent>();
                _sessionStatusChangedEvent = EventAggregator.GetEvent<SessionStatusChangedEvent>();
                _logger = logger;
                _getIChangeClientAccountFlowManager = getIChangeClientAccountFlowManager;
                // The cast requires the injected ISession to be a Session; any other
                // implementation throws InvalidCastException.
                _holder = (Session) session;
                _settingsService = settingsService;
                _tradingApiService = tradingApiService;
                _localizationService = localizationService;
                _serverRegistry = serverRegistry;
                _userKvp = _settingsService.LoadData<NameStringValuePair[]>(SettingsDataType.UserKvp);

                // A localization change runs OnLocalizationChanged, which refreshes server
                // settings for the new culture.
                EventAggregator.GetEvent<GALVENO.Services.Localization.LocalizationChangedEvent>().SubscribeTask(OnLocalizationChanged);
            }

            public void SaveState()
            {
                // Nothing is saved while no state table is loaded.
                if (_state != null)
                {
                    _settingsService.SaveData(SettingsDataType.SessionState, _state);
                }
            }
            
            public virtual void SetActiveClientAccount(TradingAccountDTO tradingAccount)
            {
                _logger.Info("Change active account");
                // The trading account is stored first, even when null; the user name, client
                // account and change flow are updated only when a client account owning it is
                // found.
                ActiveTradingAccount = tradingAccount;

                if (tradingAccount == null) 
                    return;

                var client = GetClientAccount(tradingAccount);
                if (client == null) 
                    return;

                // For a trading account of another client, UserName becomes that client's logon
                // name, or the logon user's name when it has none; for the logon client it stays
                // the logon name.
                _holder.UserName = client != LogonClientAccount ? client.LogonUserName ?? LogOnUserName : LogOnUserName;
                // ReSharper disable once ExplicitCallerInfoArgument
                _logger.Trace("Change active account UserName={0}", _holder.UserName);
                ActiveClientAccount = client;
                // ReSharper disable once ExplicitCallerInfoArgument
                _logger.Trace("Change active client account (LogonUserName={0})", client.LogonUserName);

                // Starts only after the active client account has been swapped.
                ChangeClientAccountFlowManager.Start();
            }

            public void ApplyServerSettings(INameValuePair<string>[] pairs)
            {
                ServerSettings newSettings;
                if (UserKvp.IsEmpty())
                {
                    newSettings = new ServerSettings(pairs, _logger);
                }
                else
                {
                    // Example: UserKvp [A=1] with server pairs [A=2, B=3] merges to [A=1, B=3].
                    // User keys win, and server pairs fill in the rest.
                    var userKeys = UserKvp.Select(e => e.Name).ToArray();
                    var mergedPairs = UserKvp.Concat(pairs.Where(e => !userKeys.Contains(e.Name))).ToArray();
                    newSettings = new ServerSettings(mergedPairs, _logger);
                }

                // The registry update runs on a thread-pool task, and this call blocks until it
                // finishes, so server URLs are set before the settings are published below.
                Task.Run(() => _serverRegistry.SetServerUrls(newSettings)).GetAwaiter().GetResult();
                ServerSettings = newSettings;
            }

            public void Reset()
            {
                // The table is cleared first so that the account reset below skips writing
                // TradingAccountId into it. Any unsaved state is dropped.
                _state = null;
                // A null logon account clears the active client and trading accounts and publishes
                // TradingAccountChangingEvent with a null id.
                LogonClientAccount = null;
                ServerSettings = null;
                _holder.SessionId = string.Empty;
                Status = SessionStatus.LoggedOut;
            }

            protected virtual void SetActiveTradingAccount(TradingAccountDTO account, bool onLogin)
            {
                ActiveTradingAccount = account;

                // Stores the id as an int, or 0 when there is no account, so the cast in
                // GetDefaultTradingAccount works and the choice persists with the table.
                if(State != null) State["TradingAccountId"] = account?.TradingAccountId ?? 0;

                if (account != null)
                {
                    // ReSharper disable once ExplicitCallerInfoArgument
                    _logger.Trace("Change active account (TradingAccountCode={0})", account.TradingAccountCode);
                    // The busy dialog appears only for switches made after login.
                    if (!onLogin)
                    {
                        InteractionService.ShowBusyDialog(3000, "Text_ChangingAccount", null);
                    }
                }
                else
                {
                    _logger.Trace("Unset active account");
                }

                // Published on every call, with a null id when the account is cleared.
                _tradingAccountChangingEvent.Publish(new TradingAccountChangingEventArgs(account?.TradingAccountId));
            }

            internal async Task OnLocalizationChanged(EventArgs obj)
            {
                // Only a logged-in session refreshes; in any other status the change is ignored.
                if (Status != SessionStatus.LoggedIn)
                {
                    return;
                }

                if (ActiveClientAccount == null)
                {
                    // A logged-in session is expected to have an active client account, because
                    // its operator id selects the server settings.
                    throw new ArgumentNullException(nameof(ActiveClientAccount));
                }

                // Update server messages
                var response = await _tradingApiService.GetServerSettings(ActiveClientAccount.AccountOperatorId, _localizationService.CurrentProvider.CultureId);

                var serverSettings = response.TranslationKeyValuePairs;
                // Reapplying merges user pairs again, resets server URLs and publishes the new
                // settings.
                ApplyServerSettings(serverSettings);
            }

            private AccountInformationResponseDTO GetClientAccount(TradingAccountDTO account)
            {
                // An account owned directly by the logon client is looked up among ClientAccounts;
                // any other is looked up among LinkedClientAccounts. Both return null when no
                // entry holds it.
                return !LogonClientAccount.TradingAccounts.Contains(account)
                    ? LogonClientAccount.LinkedClientAccounts.FirstOrDefault(i => i.TradingAccounts.Contains(account))
                    : LogonClientAccount.ClientAccounts.FirstOrDefault(i => i.TradingAccounts.Contains(account));
            }

            private TradingAccountDTO GetDefaultTradingAccount()
            {
                // No logon account, or no trading account list, means no default.
                if (LogonClientAccount?.TradingAccounts == null)
                {
                    return null;
                }

                // Requires server settings to be applied already; in single-account mode the logon
                // account picks the default by user name.
                if (!_holder.ServerSettings.MultipleAccounts)
                {
                    return LogonClientAccount.GetDefaultTradingAccount(LogOnUserName);
                }

                // In multi-account mode the saved id is reused when that account still exists and
                // is Open. Example: saved id 42 found but not Open falls through to the first Open
                // account.
                if (State["TradingAccountId"] != null)
                {
                    var previousTradingAccountId = (int)State["TradingAccountId"];
                    // ReSharper disable once ExplicitCallerInfoArgument
                    _logger.Trace("Previous account id={0}", previousTradingAccountId);
                    var previousAccount = LogonClientAccount.TradingAccounts.FirstOrDefault(e => e.TradingAccountId == previousTradingAccountId);

                    if (previousAccount != null)
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        _logger.Trace("Account found (TradingAccountId={0}, TradingAccountCode={1}, TradingAccountStatus={2})", previousAccount.TradingAccountId, previousAccount.TradingAccountCode, previousAccount.TradingAccountStatus);

                        if (previousAccount.TradingAccountStatus == TradingAccountStatus.Open)
                        {
                            return previousAccount;
                        }
                    }
                }

                // First Open account, or null when none is Open.
                return LogonClientAccount.TradingAccounts.FirstOrDefault(e => e.TradingAccountStatus == TradingAccountStatus.Open);
            }

            private void SetAllowTradingSystems()
            {
                if (LogonClientAccount != null && _holder.ServerSettings != null)
                {
                    // This can only clear the flag: true becomes false for a TradingAdvisor logon
                    // client, and false is never turned back to true here.
                    _holder.ServerSettings.AllowTradingSystems = _holder.ServerSettings.AllowTradingSystems && LogonClientAccount.ClientType != ClientType.TradingAdvisor;
                }
            }
        }

        public AccountInformationResponseDTO LogonClientAccount { get; private set; }

        public SessionStatus Status { get; private set; }

        public IServerSettings ServerSettings { get; private set; }

        public string SessionId { get; private set; }

        public AuthenticationUserType UserType { get; private set; }

        public string LogOnUserName { get; private set; }

        public string UserName { get; private set; }

        public AccountInformationResponseDTO ActiveClientAccount { get; private set; }

        public TradingAccountDTO ActiveTradingAccount { get; private set; }

        public bool IsTradingAdvisorAccount => ActiveClientAccount?.ClientType == ClientType.TradingAdvisor;

        public bool IsNfaEnabledClient => ActiveClientAccount?.IsNfaEnabledClient ?? false;

        public bool IsDmaClient => ActiveClientAccount?.IsDmaClient ?? false;

        /// <summary>
        /// Example: with MultipleAccounts on and active trading account 42 this yields 42; with
        /// MultipleAccounts off or no active account it yields null.
        /// </summary>
        public int? TradingAccountId
            => ServerSettings != null &&
               ServerSettings.MultipleAccounts &&
               ActiveTradingAccount != null
                ? ActiveTradingAccount.TradingAccountId
                : (int?) null;

        public int GetAccountId(SolnoTix.Interfaces.IMarket market)
        {
            // Requires non-null ServerSettings. Multi-account mode returns the active trading
            // account's id, or 0 when there is none.
            if (ServerSettings.MultipleAccounts)
            {
                return TradingAccountId.GetValueOrDefault();
            }
            if (market == null || ActiveClientAccount?.TradingAccounts == null)
            {
                return default;
            }
            // Single-account mode picks the active client's trading account whose AccountType
            // matches the market's ProductType, or 0 when none matches.
            return ActiveClientAccount.TradingAccounts.FirstOrDefault(p => p.AccountType == market.ProductType)?.TradingAccountId ?? 0;
        }

        public int ClientAccountId
        {
            // Prefers the active client account's id, so a value set through SetClientAccountId is
            // only a fallback.
            get => ActiveClientAccount?.ClientAccountId ?? _clientAccountId;
            set => _clientAccountId = value;
        }
    }
}
