/*
 * Supplies the terminal's account menu commands on top of the shared account command base. It adds
 * feedback, change password, client messages, statements and performance analytic commands, and
 * sends login and logout to the terminal login dialog. The performance analytic command runs
 * asynchronously and disables itself while a run is in progress. Depending on server settings and
 * the client's status, it may first require a disclaimer to be accepted before it opens the
 * analytic URL. UpdateCommandStates runs the base refresh and then re-evaluates that command's
 * visibility and availability.
 */
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using Prism.Events;
using System.Threading.Tasks;
using ChasingReturns.Services;
using IxneDor.Interfaces.Localization;
using SolnoTix.UI;
using GALVENO.UI.Services;
using SolnoTix.UI.ViewModels.Dialogs;
using SolnoTix.UI.Views.Dialogs;
using SolnoTix.Services.Analytics;
using SolnoTix.Services.Info;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Analytics;
using SolnoTix.TerminalModule.Business.ClientMessages;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.Views.Dialogs;

namespace SolnoTix.TerminalModule.Business.Commands
{
    public class TerminalAccountCommands : AccountCommands, ITerminalAccountCommands
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IChasingReturnsApiClient _chasingReturnsApiClient;
        private readonly ILocalizationRegistry _localizationRegistry;

        /// <summary>
        /// This is recomputed from the session on each read. Missing server settings or a missing
        /// analytic section give false, which hides the command and disables it.
        /// </summary>
        public bool IsPerformanceAnalyticVisible => Session.ServerSettings?.PerformanceAnalytic?.IsPerformanceAnalyticAvailable ?? false;

        private const string ChasingReturns_Connection_Error_Key = "ChasingReturns_Connection_Error";

        public IDelegateCommand FeedbackCommand { get; }
        public IAsyncCommand PerformanceAnalyticCommand { get; set; }
        public IDelegateCommand ClientMessagesCommand { get; }

        public TerminalAccountCommands(IUrlService urlService,
            IInteractionService interactionService,
            IEventAggregator eventAggregator,
            ILoginFlowManager loginFlowManager,
            ISession session,
           IChasingReturnsApiClient chasingReturnsApiClient,
           ILocalizationRegistry localizationRegistry)
            : base(urlService, interactionService, eventAggregator, loginFlowManager, session)
        {
            _eventAggregator = eventAggregator;
            _chasingReturnsApiClient = chasingReturnsApiClient;
            _localizationRegistry = localizationRegistry;
            FeedbackCommand = new DelegateCommandEx(OnFeedbackCommand);
            ChangePasswordCommand = new DelegateCommandEx(OnChangePasswordCommand);
            ClientMessagesCommand = new DelegateCommandEx(OnClientMessagesExecuted);
            // The statements command is enabled only when a statements URL can be built and the
            // user is logged in. The analytics wrapper records its use as the "Customer
            // Statements" report menu item.
            ViewStatementsCommand = new DelegateCommandEx(() =>
            {
                InteractionService.ShowUrl(UrlService.CreateUrl(UrlType.ViewStatements));
            },
                () => UrlService.CanCreateUrl(UrlType.ViewStatements) && IsLoggedIn)
                .WithAnalytics(new ReportsMenuAnalytics("Customer Statements"));

            PerformanceAnalyticCommand = new AsyncCommand(OnPerformanceAnalyticCommand, CanExecutePerformanceAnalyticsCommand);
        }

        /// <summary>
        /// This flag is true for the whole of one run, so CanExecute returns false and a second
        /// click cannot start an overlapping flow.
        /// </summary>
        private bool _performanceAnalyticsCommandWasExecuted;
        private bool CanExecutePerformanceAnalyticsCommand() 
        {
            return !_performanceAnalyticsCommandWasExecuted && IsPerformanceAnalyticVisible;
        }

        private async Task OnPerformanceAnalyticCommand()
        {
            try
            {
                // The flag is set and announced before the first await, so the UI disables the
                // command straight away.
                _performanceAnalyticsCommandWasExecuted = true;
                PerformanceAnalyticCommand.RaiseCanExecuteChanged();

                bool continueWithFlow = true;
                // Comparing with true treats missing settings (null) as "no terms to check", so
                // the flow goes straight to the URL.
                if (Session.ServerSettings?.PerformanceAnalytic?.IsTermsAndConditionsAvailable == true)
                {
                    // If this lookup throws, the URL is not opened, but the finally block still
                    // re-enables the command.
                    var clientInfo = await _chasingReturnsApiClient.GetClientInfoAsync(Session.ActiveClientAccount.ClientAccountId);

                    // A missing or inactive client record requires the disclaimer to be accepted.
                    // Any dialog result other than true, including cancel or null, ends the flow.
                    if (clientInfo == null || !clientInfo.Active)
                        continueWithFlow = InteractionService.ShowDialog<ChasingReturnsDisclaimerView, ChasingReturnsDisclaimerViewModel>() == true;
                }

                if (continueWithFlow)
                {
                    var url = UrlService.GetPerformanceAnalyticUrl();
                    InteractionService.ShowUrl(url.Url, url.Title);
                }
            }
            finally
            {
                // This runs after success, a declined disclaimer or an exception, so the command
                // never stays disabled.
                _performanceAnalyticsCommandWasExecuted = false;
                PerformanceAnalyticCommand.RaiseCanExecuteChanged();
            }
        }

        private void OnChangePasswordCommand()
        {
            InteractionService.ShowDialog<ChangePasswordView, ChangePasswordViewModel>();
        }

        private void OnClientMessagesExecuted()
        {
            _eventAggregator.GetEvent<LoadClientMessagesEvent>().Publish(null);
        }

        private void OnFeedbackCommand()
        {
            InteractionService.ShowAsyncDialog<SubmitFeedbackView, SubmitFeedbackViewModel>();
        }

        protected override void OnLogoutCommand()
        {
            // The login dialog reopens only when Logout reports success.
            if (LoginFlowManager.Logout(false))
            {
                InteractionService.ShowDialog<LoginView, TerminalLoginViewModel>();
            }
        }

        protected override void OnLoginCommand()
        {
            InteractionService.ShowDialog<LoginView, TerminalLoginViewModel>();
        }

        /// <summary>
        /// Visibility is derived from session settings and has no backing field, so it is announced
        /// here by hand. CanExecute is re-queried with it.
        /// </summary>
        protected override void UpdateCommandStates()
        {
            base.UpdateCommandStates();
            OnPropertyChanged(nameof(IsPerformanceAnalyticVisible));
            PerformanceAnalyticCommand.RaiseCanExecuteChanged();
        }
    }
}
