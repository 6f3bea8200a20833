/*
 * Three login dialog view-models built on one another by inheritance. TerminalLoginViewModel runs
 * login through the login flow manager. Closing or cancelling while a login runs cancels that
 * login; otherwise closing calls SafeShutdown and cancelling calls Shutdown. PassiveLoginViewModel
 * fills the server, user name, password and version-check flag from the command line, always
 * allows the window to close, and lets code start the login. SessionSpecifiedLoginViewModel also
 * passes the command-line session to the flow manager and removes it again when an error is
 * reported.
 */
using IxneDor;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using GALVENO.Services.SystemEnvironment;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using SolnoTix.Services;
using SolnoTix.Services.Info;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Server;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Views.Dialogs;
using SolnoTix.UI.ViewModels.Dialogs;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    public class TerminalLoginViewModel : LoginViewModel
    {
        private readonly IApplicationLifetimeManager _lifetimeManager;

        public TerminalLoginViewModel(
            ILoginFlowManager loginFlowManager,
            ILocalizationRegistry localizationRegistry,
            IServerRegistry serverRegistry,
            ISettingsService settingsService,
            ILocalizationService localizationService,
            IEventAggregator eventAggregator,
            IBrandedApplication application,
            IInteractionService interactionService,
            IEnvironmentService environmentService,
            IApplicationLifetimeManager lifetimeManager,
            IForgottenPasswordLinkBuilder forgottenPasswordLinkBuilder,
            IKpiLoginService kpiService) : base(loginFlowManager, localizationRegistry, serverRegistry, settingsService, localizationService, eventAggregator, interactionService, application, environmentService, forgottenPasswordLinkBuilder, kpiService)
        {
            _lifetimeManager = lifetimeManager;
            ConnectionReportCommand = new DelegateCommandEx(OnConnectionReportCommand);
            // The spoof dialog command is created only in debug mode; in other modes this
            // constructor leaves SpoofKvpCommand unset.
            if (Application.Configuration.IsDebugMode)
            {
                SpoofKvpCommand = new DelegateCommandEx(OnSpoofKvpCommand);
            }
        }

        public override bool OnClosing()
        {
            // If a login is in progress, cancel it.
            if (LoginStarted)
            {
                OnCancelExecute();
                // Returning false refuses the close while the cancelled login winds down.
                return false;
            }

            // With no login running, closing the window shuts the application down.
            _lifetimeManager.SafeShutdown();

            return true;
        }

        protected override void OnCancelExecute()
        {
            // If a login is in progress, cancel it.
            if (LoginStarted)
            {
                // The flow manager is told to cancel first. LoginCancel is then set and
                // CancelCommand re-checked, so the cancel button reflects the new state.
                LoginFlowManager.Cancel();
                LoginCancel = true;
                CancelCommand.RaiseCanExecuteChanged();

                return;
            }

            // Cancelling with no login in progress exits through Shutdown, whereas closing the
            // window uses SafeShutdown.
            _lifetimeManager.Shutdown();
        }

        /// <summary>
        /// Execute when login command triggered.
        /// </summary>
        protected override void DoLogin()
        {
            LoginFlowManager.Login(this);
        }

        private void OnSpoofKvpCommand()
        {
            InteractionService.ShowDialog<SpoofKvpView, SpoofKvpViewModel>(null);
        }

        private void OnConnectionReportCommand()
        {
            InteractionService.ShowDialog<ConnectionReportView, ConnectionReportViewModel>(null);
        }
    }

    public class PassiveLoginViewModel : TerminalLoginViewModel
    {
        public PassiveLoginViewModel(
            ILoginFlowManager loginFlowManager,
            ILocalizationRegistry localizationRegistry,
            IServerRegistry serverRegistry,
            ISettingsService settingsService,
            ILocalizationService localizationService,
            Services.CommandLine.ICommandLineService commandLineService,
            IEventAggregator eventAggregator,
            IBrandedApplication application,
            IInteractionService interactionService,
            IEnvironmentService environmentService,
            IApplicationLifetimeManager applicationLifetimeManager,
            IForgottenPasswordLinkBuilder forgottenPasswordLinkBuilder, IKpiLoginService kpiService)
            : base(
                loginFlowManager, localizationRegistry, serverRegistry, settingsService, localizationService,
                eventAggregator, application, interactionService, environmentService, applicationLifetimeManager, forgottenPasswordLinkBuilder, kpiService)
        {
            // Values are copied straight from the command line. Only the user name is trimmed, and
            // a null user name stays null.
            VersionCheck = commandLineService.IsVersionCheck;
            SelectedServer = commandLineService.Server;
            UserName = commandLineService.UserName?.Trim();
            Password = commandLineService.Password;
        }

        /// <summary>
        /// Always allows closing, skipping the base class's login cancel and shutdown.
        /// </summary>
        public override bool OnClosing()
        {
            return true;
        }

        /// <summary>
        /// Lets code start the login without user input, using the fields filled from the command
        /// line.
        /// </summary>
        public void StartLogin()
        {
            LoginCommand.Execute();
        }
    }

    public class SessionSpecifiedLoginViewModel : PassiveLoginViewModel
    {
        public SessionSpecifiedLoginViewModel(
            ILoginFlowManager loginFlowManager,
            ILocalizationRegistry localizationRegistry,
            IServerRegistry serverRegistry,
            ISettingsService settingsService,
            ILocalizationService localizationService,
            Services.CommandLine.ICommandLineService commandLineService,
            IEventAggregator eventAggregator,
            IBrandedApplication application,
            IInteractionService interactionService,
            IEnvironmentService environmentService,
            IApplicationLifetimeManager applicationLifetimeManager, IForgottenPasswordLinkBuilder forgottenPasswordLinkBuilder, IKpiLoginService kpiService)
            : base(
                loginFlowManager, localizationRegistry, serverRegistry, settingsService, localizationService,
                commandLineService,
                eventAggregator, application, interactionService, environmentService, applicationLifetimeManager, forgottenPasswordLinkBuilder, kpiService)
        {
            // Set after the base constructors finish, so the command-line session is in place
            // before any login begins.
            LoginFlowManager.Session = commandLineService.Session;
        }

        protected override void OnError(SolnoTix.Services.DataObjects.ErrorDTO error)
        {
            // The base handling runs first. Then the entered login data is saved, the session is
            // cleared and the dialog result is set to false.
            base.OnError(error);

            SaveLoginData();

            // Need to clear this down so retries can work when you correct the username/password.
            LoginFlowManager.Session = null;

            DialogResult = false;
        }
    }
}
