/*
 * Drives the terminal's login and logout on top of LoginFlowManagerBase. Login can validate the
 * client version first. Once the server answers, it handles a forced password change, initializes
 * the session, restores the saved workspace name and loads stored properties. It then waits on a
 * workspace preload, account margin, client messages, an environment backup and, for trading
 * advisor accounts, managed clients, and applies margin before finishing. Cancellation and
 * NextState are checked between stages, and a true result from either ends the flow early. Logout
 * asks for confirmation unless silent, stores the workspace name in session state, clears
 * workspace and docking, and then defers to the base logout.
 */
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.Services.Execution;
using GALVENO.Services.Interfaces;
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Practices.ServiceLocation;
using GALVENO.Services.SystemEnvironment;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.Server.Contracts;
using SolnoTix.Services.SessionManagement;
using SolnoTix.Services.TradingAdvisor;
using SolnoTix.TerminalModule.Business.ClientMessages;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Storage.EnvironmentMigration;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.Business.Workspaces;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.TerminalModule.Views.Docking;
using SolnoTix.TerminalModule.Views.Dialogs;
using SolnoTix.UI.Business;
using SolnoTix.UI.Business.SessionManagement;
using SolnoTix.UI.Views.Dialogs;
using Prism.Events;

namespace SolnoTix.TerminalModule.Business.Services.SessionManagement
{
    using System.Collections.Generic;
    using global::GoogleAnalytics.Services;
    using SolnoTix.Services.Enums;
    using Counters = SolnoTix.Services.Performance.Counters;

    public class LoginFlowManager : LoginFlowManagerBase
    {
        protected override int StepsCount => 4;

        private readonly IMigrationService _migrationService;
        private readonly IStorageService _storageService;
        /// <summary>
        /// Called once for each version-checked login; whether each call yields a new validator
        /// depends on the registered factory.
        /// </summary>
        private readonly Func<IVersionValidator> _getValidator;
        private readonly IEventAggregator _eventAggregator;
        private readonly IViewCommands _viewCommands;
        private readonly ITradingAdvisorService _tradingAdvisorService;
        private readonly ITerminalDockingService _dockingService;
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly IAccountMarginService _accountMarginService;
        private readonly IGoogleAnalyticsFacade _googleAnalyticsFacade;
        private readonly IClientMessagesService _clientMessagesService;
        private readonly ITerminalWorkspaceService _workspaceService;
        private readonly IPerformanceService _performanceService;
        private readonly ISession _session;
        private readonly IAccountFundsChecker _accountFundsChecker;

        public LoginFlowManager(
            ITerminalWorkspaceService workspaceService,
            ISessionManager sessionManager,
            IPropertyRegistry propertyRegistry,
            ITraderLocalizationRegistry localizationService,
            IServiceLocator container,
            IClientMessagesService clientMessagesService,
            IInteractionService interactionService, 
            ITerminalDockingService dockingService,
            ILogger logger,
            ITradingAdvisorService tradingAdvisorService,
            IAccountMarginService accountMarginService, 
            IGoogleAnalyticsFacade googleAnalyticsFacade,
            IViewCommands viewCommands,
            IPerformanceService performanceService,
            IEventAggregator eventAggregator,
            ITradingApiService tradingApiClient,
            IMigrationService migrationService,
            IStorageService storageService,
            ISessionService sessionService,
            IBrandedApplication application,
            ITaskRunner taskRunner, 
            Func<IVersionValidator> getValidator,
            IEnvironmentService environmentService,
            ISession session,
            IKpiLoginService kpiService,
            IAccountFundsChecker accountFundsChecker)
            : base(
                sessionManager, 
                container, 
                logger, 
                tradingApiClient, 
                sessionService,
                localizationService, 
                application, 
                taskRunner,
                interactionService, 
                environmentService,
                session,
                kpiService)
        {
            _workspaceService = workspaceService;
            _propertyRegistry = propertyRegistry;
            _clientMessagesService = clientMessagesService;
            _dockingService = dockingService;
            _tradingAdvisorService = tradingAdvisorService;
            _accountMarginService = accountMarginService;
            _googleAnalyticsFacade = googleAnalyticsFacade;
            _performanceService = performanceService;
            _eventAggregator = eventAggregator;
            _migrationService = migrationService;
            _storageService = storageService;
            _getValidator = getValidator;
            _session = session;
            _accountFundsChecker = accountFundsChecker;
            _viewCommands = viewCommands;
        }

        protected override void DoLogin()
        {
            // The login counter started here is stopped in Finish or aborted in Reset.
            _performanceService.Start(Counters.PerformanceCounterType.Actions, EventActions.Login);
            _googleAnalyticsFacade.StartSession(UserName);
            // With version checking on, base.DoLogin runs only as the validator's success
            // callback; Abort and OnError are passed as its other two callbacks.
            if (Model.VersionCheck)
            {
                Log("Start version validation");
                _getValidator()
                    .Validate(
                    CancellationToken,
                    base.DoLogin,
                    Abort,
                    OnError);
            }
            else
            {
                base.DoLogin();
            }
        }

        public override bool Logout(bool isSilent = false)
        {
            Log($"Logout requested (silent={isSilent})");

            // A non-silent logout first asks BeforeLogoutEvent handlers, through CanChangeSession,
            // whether the session may change; a refusal ends the logout with false.
            if (!isSilent && !InteractionService.CanChangeSession(_eventAggregator.GetEvent<BeforeLogoutEvent>()))
            {
                return false;
            }

            var confirmationResult = isSilent 
                ? ConfirmLogOffResult.Logout 
                : InteractionService.ShowDialogEx<ConfirmLogOffView, ConfirmLogOffViewModel>().Result;
            Log($"Confirm logout status: {confirmationResult}");
            // Any result other than SkipLogout and Review falls through to the logout below.
            switch (confirmationResult)
            {
                case ConfirmLogOffResult.SkipLogout:
                    {
                        Log("Logout cancelled");
                        return false;
                    }
                // Review opens the positions view instead of logging out.
                case ConfirmLogOffResult.Review:
                    _viewCommands.OpenPositionsCommand.Execute();
                    return false;
            }

            Log("Logout started");
            _performanceService.Start(Counters.PerformanceCounterType.Actions, EventActions.Logout);
            // Stores the current workspace name under the key that OnLoginResult reads back after
            // InitSessionManager.
            SessionManager.State[SessionKeys.ActiveWorkspace] = _workspaceService.CurrentWorkspaceName;
            SessionManager.Status = SessionStatus.LogoutInProgress;

            if (_propertyRegistry.Properties.GlobalSettings.Workspaces.SaveOnLogout)
            {
                _workspaceService.SaveCurrent();
            }

            // Workspace and docking are torn down before base.Logout runs; the optional save above
            // must come first.
            _workspaceService.Clear();
                
            _dockingService.Clear();

            // The counter stop and the analytics session end below run whatever base.Logout
            // returns.
            var isLoggedOut = base.Logout(isSilent);

            _performanceService.Stop(Counters.PerformanceCounterType.Actions, EventActions.Logout);
            _googleAnalyticsFacade.EndSession();
            return isLoggedOut;
        }

        protected override void Finish()
        {
            // Finish is reached from OnLoginResult only after every load stage has passed its
            // cancel and NextState checks.
            StateChange(100, LoginState.LoginCompleted);
            base.Finish();
            _performanceService.Stop(Counters.PerformanceCounterType.Actions, EventActions.Login);
            KpiService.Stop();
        }

        protected override void Reset()
        {
            // Aborts, rather than stops, the login counter started in DoLogin.
            _performanceService.Abort(Counters.PerformanceCounterType.Actions, EventActions.Login);
            base.Reset();
        }

        protected override async void OnLoginResult(ApiLogOnResponseDTO response)
        {
            // The base handles the response first; an empty SessionId after that stops the flow
            // here.
            base.OnLoginResult(response);

            if (string.IsNullOrEmpty(SessionInfo.SessionId))
            {
                return;
            }

            // KPI timing is paused while the password dialog is open and resumed on both outcomes;
            // a declined change has already aborted the login inside ResetPassword.
            if (response.PasswordChangeRequired)
            {
                KpiService.Pause();
                Log("Reset password");
                // wait for the dialog to complete before moving on...
                if (!ResetPassword())
                {
                    KpiService.Continue();
                    return;
                }
                KpiService.Continue();
            }

            try
            {
                await InitSessionManager();
                var activeWorkspace = (string)SessionManager.State[SessionKeys.ActiveWorkspace];
                // The name saved by Logout is applied only when it is non-blank; otherwise the
                // workspace service keeps its current name.
                if (!string.IsNullOrWhiteSpace(activeWorkspace))
                {
                    _workspaceService.CurrentWorkspaceName = activeWorkspace;
                }
                Log("Load session data");
                _propertyRegistry.LoadAll();

                // The environment backup starts right after properties load and runs alongside the
                // data loads; it is awaited together with them below.
                Task savingENvironmentFilesTask = TaskRunner.RunTask(CreateEnvironmentBackup, CancellationToken);

                if (IsLoginCanceled())
                {
                    return;
                }

                // A true result from NextState, like IsLoginCanceled, ends the flow without
                // reaching Finish.
                if (NextState(LoginState.LoadingClientMessages))
                {
                    return;
                }

                Log("Start load data");
                var workspaceService = TaskRunner.RunTask(_workspaceService.PreloadCurrent, CancellationToken);

                var clientAccountMarginTask = GetClientAccountMargin();

                var clientMessagesTask = _clientMessagesService.InitializeMessages();

                // Managed clients are fetched only for trading advisor accounts; otherwise the
                // task is null and is kept out of the awaited list.
                var managedAccountsTask = _session.IsTradingAdvisorAccount
                    ? TradingApi.GetManagedClients(_session.ActiveTradingAccount?.TradingAccountId)
                    : null;

                var tasks = new List<Task>()
                    {
                        workspaceService,
                        clientAccountMarginTask,
                        clientMessagesTask,
                        savingENvironmentFilesTask
                    };

                if (managedAccountsTask != null)
                {
                    tasks.Add(managedAccountsTask);
                }

                // Waits on all load tasks together, passing the login's cancellation token.
                await TaskRunner.WhenAll(CancellationToken, tasks.ToArray());

                if (IsLoginCanceled())
                {
                    return;
                }

                if (managedAccountsTask != null) 
                { 
                    // Profiles are loaded only after the managed accounts are set, and a cancel
                    // during that load still stops the flow.
                    _tradingAdvisorService.SetManagedAccounts(managedAccountsTask.Result);
                    await TaskRunner.WhenAll(CancellationToken, _tradingAdvisorService.LoadProfiles());
                    if (IsLoginCanceled())
                    {
                        return;
                    }
                }

                // The margin task was part of the joint wait above, so its Result is read after it
                // has run.
                _accountMarginService.AddAccountMargin(clientAccountMarginTask.Result);
                // Unlike the account-change flow, this passes the logon account's type rather than
                // the session user type.
                _accountFundsChecker.CheckForZeroFunds(clientAccountMarginTask.Result.Cash, SessionInfo.LogonClientAccount.AccountType, SessionInfo.LogonClientAccount?.DaysUntilExpiryForDemo);

                if (NextState(LoginState.LoginCompleted))
                {
                    return;
                }

                Log("Finish login");
                Finish();
            }
            catch (Exception e)
            {
                // Exceptions from the stages in the try go to OnError; being async void, the
                // method gives no task on which a caller could observe them.
                OnError(e); 
            }
        }

        private void CreateEnvironmentBackup()
        {
            // The backup package is made under the session user's name and is bounded by the
            // configured maximum backup count.
            _migrationService.CreateEnvironmentPackage(_storageService, SessionInfo.UserName, _propertyRegistry.Properties.GlobalSettings.MaxEnvironmentBackupsCount);
        }

        private bool ResetPassword()
        {
            var changePasswordViewModel = Container.GetInstance<ChangePasswordViewModel>();
            changePasswordViewModel.CloseOnSuccess = true;
            // ShowDialog yields bool?. For true, !true is false and the flow goes on. For false,
            // !false is true. For null, !null is null and ?? true makes it true. So only an
            // explicit true avoids the abort.
            if (!InteractionService.ShowDialog<ChangePasswordView>(changePasswordViewModel) ?? true)
            {
                Abort();
                return false;
            }
            InteractionService.ShowInfoBox("ChangePassword_Change_Success");

            return true;
        }
    }
}
