/*
 * Backs the login dialog. It collects credentials, a server choice, optional custom endpoint URLs,
 * proxy and version-check settings, and validates them through IDataErrorInfo. Saved login
 * settings prefill the form in the constructor. The login command sets the current server, applies
 * and optionally saves the proxy, then hands this object as ILoginModel to the login flow manager.
 * The flow reports progress through OnStateChanged, which saves settings and closes the dialog on
 * completion, or resets the form when a cancel was requested. Errors reset the busy state and show
 * a localized message.
 */
using System;
using System.ComponentModel;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Extensions;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using IxneDor.Localization;
using GALVENO.Services.Localization;
using GALVENO.Services.SystemEnvironment;
using GALVENO.UI;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Info;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Server;
using SolnoTix.Services.SessionManagement;
using Prism.Events;

namespace SolnoTix.UI.ViewModels.Dialogs
{
    public class LoginViewModel : DialogViewModel, ILoginModel, IDataErrorInfo
    {
        internal const string ResetPasswordKey = "ResetPassword_Title";

        internal const string ClientMessagesKey = "Login_Status_LoadingClientMessages";
        internal const string VerifyingPasswordAndLoginKey = "Login_Status_VerifyingLoginAndPassword";

        internal const string ErrorMessageKey = "Login_ConnectionError";

        internal const string YesKey = "PropertyItem_Yes";
        internal const string NoKey = "PropertyItem_No";

        private const string LoginFailedKey = "LoginFailed";

        /// <summary>
        /// This is the one custom-server entry. It joins the server list only in debug mode.
        /// IsCustomUrlsVisible compares against it by reference, so it must stay this single
        /// instance.
        /// </summary>
        private readonly ServerInfo _customServer = new ServerInfo(
            ServerInfo.CustomServerName, string.Empty, string.Empty, string.Empty);

        private readonly IEnvironmentService _environmentService;
        private readonly IServerRegistry _serverRegistry;
        private readonly ISettingsService _settingsService;

        private readonly ILocalizationService _localizationService;
        private readonly IValidationContext _validationContext;
        private readonly IForgottenPasswordLinkBuilder _forgottenPasswordLinkBuilder;
        private readonly IKpiLoginService _kpiService;

        private string _customApiUrl;
        private string _customDmaUrl;
        private string _customLsUrl;
        private string _lastUserName;

        private string _loginLabelText;

        private string _userName;
        private string _password;
        private bool _isEnabled = true;

        private string _statusMessage;
        private int _percentCompleted;

        private ServerInfo _selectedServer;

        private bool _versionCheck;

        public LoginViewModel(
            ILoginFlowManager loginFlowManager,
            ILocalizationRegistry localizationRegistry,
            IServerRegistry serverRegistry,
            ISettingsService settingsService,
            ILocalizationService localizationService,
            IEventAggregator eventAggregator,
            IInteractionService interactionService,
            IBrandedApplication application,
            IEnvironmentService environmentService,
            IForgottenPasswordLinkBuilder forgottenPasswordLinkBuilder,
            IKpiLoginService kpiService) :
            base(localizationRegistry, eventAggregator)
        {
            LoginFlowManager = loginFlowManager;
            _serverRegistry = serverRegistry;
            _settingsService = settingsService;
            _localizationService = localizationService;

            InteractionService = interactionService;
            Application = application;
            _environmentService = environmentService;
            _forgottenPasswordLinkBuilder = forgottenPasswordLinkBuilder;
            _kpiService = kpiService;

            LoginCommand = new DelegateCommandEx(OnLoginCommand, CanLoginCommand);
            CancelCommand = new DelegateCommandEx(OnCancelExecute, CanCancelCommand);

            // This command is null when password reset is disabled in the configuration, so
            // anything using it must allow for null.
            ForgottenPasswordCommand = Application.Configuration.ResetPasswordEnabled ? new DelegateCommandEx(OnForgottenPasswordCommand) : null;

            // Each server becomes an item with a localized name. The custom server is supplied
            // only in debug mode, and null is supplied otherwise.
            AllServers = _serverRegistry.AllServers
                .ConcatNotNull(Application.Configuration.IsDebugMode ? _customServer : null)
                .Select(BuildServerItem)
                .ToArray();

            // Falls back to a fresh proxy model when nothing was saved. Toggling UseProxyServer
            // triggers a re-measure through Proxy_PropertyChanged.
            Proxy = _settingsService.LoadData<ProxyViewModel>(SettingsDataType.Proxy) ?? new ProxyViewModel();
            Proxy.PropertyChanged += Proxy_PropertyChanged;
            AddChild(Proxy);

            VersionCheckItems = new[]
            {
                new ItemModel<bool>(GetCheckVersionString(true), true),
                new ItemModel<bool>(GetCheckVersionString(false), false)
            };

            // Runs before the validation context and the login label are set up. Init assigns
            // _selectedServer directly, without raising a change notification.
            Init(_settingsService.LoadData<LoginSettings>(SettingsDataType.LoginSettings));

            // CanLoginCommand depends on this context's IsValid. Every change the context reports
            // re-queries LoginCommand.
            _validationContext = new ValidationContext(this);
            _validationContext.PropertyChanged += ValidationContext_PropertyChanged;

            LoginLabelText = localizationRegistry.GetString(Application.Configuration.LoginResourceKey);
        }

        protected IBrandedApplication Application { get; }

        protected ILoginFlowManager LoginFlowManager { get; }
        protected IInteractionService InteractionService { get; }

        protected bool LoginCancel { get; set; }
        protected bool LoginStarted { get; set; }

        public ProxyViewModel Proxy { get; }

        /// <summary>
        /// This is a reference comparison with _customServer. A ServerInfo built from the custom
        /// URLs in OnLoginCommand never matches it.
        /// </summary>
        public bool IsCustomUrlsVisible => SelectedServer == _customServer;

        public string CustomApiUrl
        {
            get { return _customApiUrl; }
            set { Set(ref _customApiUrl, value, nameof(CustomApiUrl)); }
        }

        public string CustomDmaUrl
        {
            get { return _customDmaUrl; }
            set { Set(ref _customDmaUrl, value, nameof(CustomDmaUrl)); }
        }

        public string CustomLsUrl
        {
            get { return _customLsUrl; }
            set { Set(ref _customLsUrl, value, nameof(CustomLsUrl)); }
        }

        public string LastUserName
        {
            get { return _lastUserName; }
            set { Set(ref _lastUserName, value, nameof(LastUserName)); }
        }

        public string LoginLabelText
        {
            get { return _loginLabelText; }
            private set { Set(ref _loginLabelText, value, nameof(LoginLabelText)); }
        }

        public string UserName
        {
            get { return _userName; }
            set { Set(ref _userName, value, nameof(UserName)); }
        }

        public string Password
        {
            get { return _password; }
            set { Set(ref _password, value, nameof(Password)); }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(ref _isEnabled, value, nameof(IsEnabled)); }
        }

        public string StatusMessage
        {
            get { return _statusMessage; }
            set
            {
                Set(ref _statusMessage, value, nameof(StatusMessage));
                // The message text changes the dialog's layout, so every assignment, including
                // null, requests a re-measure.
                OnInvalidateMeasure();
            }
        }

        public int PercentCompleted
        {
            get { return _percentCompleted; }
            private set { Set(ref _percentCompleted, value, nameof(PercentCompleted)); }
        }

        public ItemModel<ServerInfo>[] AllServers { get; }

        public ServerInfo SelectedServer
        {
            get { return _selectedServer; }
            set
            {
                // Set returns true only when the value actually changed. Only then is the
                // dependent IsCustomUrlsVisible notified.
                if (Set(ref _selectedServer, value, nameof(SelectedServer)))
                    OnPropertyChanged(nameof(IsCustomUrlsVisible));
            }
        }

        public bool IsServerSelectionVisible => Application.Configuration.IsDebugMode;

        public LanguageInfo[] Languages => _localizationService.Languages;

        public LanguageInfo SelectedLanguage
        {
            get { return _localizationService.CurrentLanguage; }
            // There is no backing field here. The setter forwards to the localization service and
            // raises the notification itself.
            set
            {
                _localizationService.ChangeCurrentLanguage(value);
                OnPropertyChanged(nameof(SelectedLanguage));
            }
        }

        public bool IsVersionCheckVisible => Application.Configuration.IsDebugMode;

        public ItemModel<bool>[] VersionCheckItems { get; }
        public bool VersionCheck
        {
            get { return _versionCheck; }
            set { Set(ref _versionCheck, value, nameof(VersionCheck)); }
        }

        public IDelegateCommand LoginCommand { get; }

        public IDelegateCommand CancelCommand { get; }

        public IDelegateCommand ForgottenPasswordCommand { get; }

        public IDelegateCommand ConnectionReportCommand { get; protected set; }

        public IDelegateCommand SpoofKvpCommand { get; protected set; }

        /// <summary>
        /// Returns the form to its idle state: not started, enabled, 0% progress and no status
        /// text.
        /// </summary>
        public void Abort()
        {
            LoginStarted = false;
            IsEnabled = true;
            PercentCompleted = 0;
            StatusMessage = null;
        }

        /// <summary>
        /// Returns true only when a cancel was requested, after calling Abort. Otherwise it records
        /// the percentage, updates the status for known states and returns false. For example,
        /// LoginCompleted saves the login settings, re-enables the form, clears LoginStarted and
        /// sets DialogResult to true.
        /// </summary>
        bool ILoginModel.OnStateChanged(int percentage, LoginState state)
        {
            if (LoginCancel)
            {
                Abort();
                return true;
            }

            PercentCompleted = percentage;

            switch (state)
            {
                case LoginState.LoginInProcess:
                    StatusMessage = GetString(VerifyingPasswordAndLoginKey);
                    break;
                case LoginState.LoginCompleted:
                    SaveLoginData();
                    IsEnabled = true;
                    LoginStarted = false;

                    DialogResult = true; // Closes dialog

                    break;
                case LoginState.LoadingClientMessages:
                    StatusMessage = GetString(ClientMessagesKey);
                    break;
            }
            return false;
        }

        public void OnError(Exception exception)
        {
            OnError(new ErrorDTO { Exception = exception });
        }

        /// <summary>
        /// Returns a single space for an invalid field, which is non-empty and so marks the field
        /// as an error without showing any text. It returns null when the field is valid. A null
        /// columnName checks every field in order and returns the first failure, which is what
        /// Error uses. The custom URLs are checked only while the custom server is selected. For
        /// example, UserName "  " gives " ".
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName == nameof(UserName) || columnName == null)
                    if (string.IsNullOrWhiteSpace(UserName))
                        return " ";

                if (columnName == nameof(Password) || columnName == null)
                    if (string.IsNullOrWhiteSpace(Password))
                        return " ";

                if (IsCustomUrlsVisible)
                {
                    if (columnName == nameof(CustomApiUrl) || columnName == null)
                        if (!UrlIsValid(CustomApiUrl))
                            return " ";

                    if (columnName == nameof(CustomLsUrl) || columnName == null)
                        if (!UrlIsValid(CustomLsUrl))
                            return " ";

                    if (columnName == nameof(CustomDmaUrl) || columnName == null)
                        if (!UrlIsValid(CustomDmaUrl))
                            return " ";
                }
                return null;
            }
        }

        public string Error => this[null];

        private bool CanCancelCommand()
        {
            // Cancel is available only while a login runs and no cancel is already pending.
            return LoginStarted && !LoginCancel;
        }

        /// <summary>
        /// Cancel has two roles. During a login it asks the flow to stop; otherwise it closes the
        /// dialog with a false result.
        /// </summary>
        protected virtual void OnCancelExecute()
        {
            if (LoginStarted)
            {
                LoginFlowManager.Cancel();
                LoginCancel = true;
                // Once LoginCancel is set, CanCancelCommand turns false, which disables the button
                // against a second cancel. The reset itself happens on the next OnStateChanged.
                CancelCommand.RaiseCanExecuteChanged();
            }
            else
                DialogResult = false;
        }

        private void OnForgottenPasswordCommand()
        {
            var url = _forgottenPasswordLinkBuilder.Build(SelectedServer.ResetPasswordUrl);
            var urlInfo = new UrlInfo(url, GetString("ForgottenPassword_Title"));
            InteractionService.ShowUrl(urlInfo);
        }

        private void OnLoginCommand()
        {
            // The KPI service is started before anything else, so it starts even when the server
            // assignment below fails.
            _kpiService.Start();

            StatusMessage = null;

            try
            {
                // With the custom server selected, a fresh ServerInfo is built from the current
                // URL fields on each attempt. If the assignment throws, the error is shown and no
                // login starts.
                _serverRegistry.CurrentServer =
                    IsCustomUrlsVisible ?
                    new ServerInfo(ServerInfo.CustomServerName, _customApiUrl, _customDmaUrl, _customLsUrl) :
                    SelectedServer;
            }
            catch (Exception exc)
            {
                OnError(exc);
                return;
            }

            // These flags must be set before RaiseCanExecuteChanged so that CanCancelCommand sees
            // the running login and enables Cancel.
            LoginCancel = false;
            LoginStarted = true;
            IsEnabled = false;

            CancelCommand.RaiseCanExecuteChanged();

            // A user-defined proxy is applied only when UseProxyServer is on. Otherwise the system
            // proxy is used.
            _environmentService.DefaultProxy = Proxy.UseProxyServer
                                                   ? Proxy.GetProxy()
                                                   : _environmentService.SystemWebProxy;

            // The proxy view model itself is stored when both UseProxyServer and SaveProxySettings
            // are on, and it is what the constructor's LoadData<ProxyViewModel> reads back.
            // Otherwise null is stored.
            _settingsService.SaveData(SettingsDataType.Proxy,
                Proxy.UseProxyServer && Proxy.SaveProxySettings
                    ? Proxy // SAving the View Model for simplicity's sake
                    : null);

            DoLogin();
        }

        private bool CanLoginCommand()
        {
            // IsEnabled is false while a login runs, so this also blocks a second login until
            // Abort or OnError re-enables the form.
            return IsEnabled && _validationContext.IsValid;
        }

        /// <summary>
        /// Virtual so a derived dialog can run a different login path. The base version passes this
        /// object to the flow manager as the progress sink.
        /// </summary>
        protected virtual void DoLogin()
        {
            LoginFlowManager.Login(this);
        }

        protected virtual void SelectedLanguageChanged()
        {
        }

        /// <summary>
        /// StatusCode 1 builds a detailed message from the error, and any other code uses the
        /// generic LoginFailed text. For example, a code of 0 shows the connection-error text, ":
        /// ", then the login-failed text. The busy state is reset before base handling.
        /// </summary>
        protected override void OnError(ErrorDTO error)
        {
            PercentCompleted = 0;
            var errorMessages = error.StatusCode == 1
                                    ? error.BuildMessage(LocalizationRegistry)
                                    : LocalizationRegistry.GetString(LoginFailedKey);
            StatusMessage = GetString(ErrorMessageKey) + ": " + errorMessages;
            IsEnabled = true;
            LoginStarted = false;

            base.OnError(error);
        }

        /// <summary>
        /// Toggling the proxy section changes the dialog's layout, so a re-measure is requested.
        /// </summary>
        private void Proxy_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(Proxy.UseProxyServer))
                OnInvalidateMeasure();
        }

        private void ValidationContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            LoginCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Item names are stored strings, so each one is re-localized here. The status is cleared
        /// because it holds text in the old language, and SelectedLanguage is re-raised so the
        /// selector shows the new current language.
        /// </summary>
        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);

            VersionCheckItems.ForEach(i => i.Name = GetCheckVersionString(i.Value));
            AllServers.ForEach(i => i.Name = GetString(i.Value.TranslationKey));

            StatusMessage = null;

            LoginLabelText = LocalizationRegistry.GetString(Application.Configuration.LoginResourceKey);

            OnPropertyChanged(nameof(SelectedLanguage));
        }

        /// <summary>
        /// A saved server is restored only when server selection is visible (debug mode), and it is
        /// matched by name. The live server is the fallback. Outside debug mode VersionCheck is
        /// always true. In debug mode it follows the saved value, defaulting to true when nothing
        /// was saved. The remaining fields are filled only from saved settings.
        /// </summary>
        private void Init(LoginSettings settings)
        {
            if (IsServerSelectionVisible && settings != null)
                // With multi-environment support we allow user to switch among available ones.
                _selectedServer = AllServers.FirstOrDefault(p => p.Value.Name == settings.ServerName)?.Value;

            if (_selectedServer == null)
                _selectedServer = _serverRegistry.GetLiveServer();

            VersionCheck = !IsVersionCheckVisible || settings == null || settings.IsVersionCheck;

            if (settings == null) return;

            UserName = settings.LoginName.Trim();
            CustomApiUrl = settings.CustomApiUrl;
            CustomLsUrl = settings.CustomLsUrl;
            CustomDmaUrl = settings.CustomDmaUrl;

            // Remembers the user name as it was loaded from settings.
            LastUserName = UserName;
        }

        private ItemModel<ServerInfo> BuildServerItem(ServerInfo serverInfo)
        {
            // The display name is the localized text of the server's TranslationKey.
            // OnLocalizationChangedEvent refreshes it.
            return new ItemModel<ServerInfo>(GetString(serverInfo.TranslationKey), serverInfo);
        }

        private string GetCheckVersionString(bool value) { return GetString(value ? YesKey : NoKey); }

        /// <summary>
        /// Requires a well-formed absolute URI. A relative value such as "api/v1" fails.
        /// </summary>
        private static bool UrlIsValid(string url) { return !string.IsNullOrWhiteSpace(url) && Uri.IsWellFormedUriString(url, UriKind.Absolute); }

        /// <summary>
        /// Called when the login completes. The custom server is saved under its own name, which
        /// lets Init find it again in debug mode.
        /// </summary>
        protected void SaveLoginData()
        {
            _settingsService.SaveData(SettingsDataType.LoginSettings,
                new LoginSettings
                {
                    LoginName = _userName,
                    ServerName = _selectedServer.Name,
                    IsVersionCheck = VersionCheck,
                    CustomApiUrl = CustomApiUrl,
                    CustomLsUrl = CustomLsUrl,
                    CustomDmaUrl = CustomDmaUrl
                });
        }
    }

    /// <summary>
    /// The saved login settings that Init reads and SaveLoginData writes. A new instance has
    /// IsVersionCheck set to true.
    /// </summary>
    public class LoginSettings
    {
        public string LoginName { get; set; }

        public string ServerName { get; set; }

        public bool IsVersionCheck { get; set; }

        public LoginSettings()
        {
            IsVersionCheck = true;
        }

        public string CustomApiUrl { get; set; }
        public string CustomLsUrl { get; set; }
        public string CustomDmaUrl { get; set; }
    }
}
