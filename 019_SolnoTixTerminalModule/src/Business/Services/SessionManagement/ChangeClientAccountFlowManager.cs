/*
 * Switches the terminal to another client account while the UI is held behind a busy dialog. It
 * stops streaming, clears price subscriptions, markets and watchlists, fetches margin and server
 * settings for the new account, then restarts streaming and reloads the portfolio. On success it
 * lifts the UI block and publishes ClientAccountChangedEvent. On any exception OnError restores
 * the UI, restarts the streamer tracker, logs out silently and shows the login dialog with the
 * error. Stopping and starting streamers each run on the thread pool and are awaited, so the
 * clears and server requests happen only while streaming is stopped.
 */
using System;
using System.Linq;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using System.Threading.Tasks;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Portfolio;
using Prism.Events;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.SessionManagement;
using SolnoTix.Services.Streaming.Streamers;
using SolnoTix.UI.Views.Dialogs;
using SolnoTix.Services.Settings;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.Events;
using SolnoTix.TerminalModule.ViewModels.Dialogs;

namespace SolnoTix.TerminalModule.Business.Services.SessionManagement
{
    public class ChangeClientAccountFlowManager : IChangeClientAccountFlowManager
    {
        /// <summary>
        /// Localization key for the busy-dialog text shown while the switch runs.
        /// </summary>
        internal const string ChangingAccountTextKey = "Text_ChangingAccount";
        /// <summary>
        /// Localization key whose text is put in front of the built error message on the login
        /// dialog.
        /// </summary>
        internal const string ChangingAccountErrorTextKey = "ChangeClientAccount_ErrorText";

        private readonly ITradingApiService _tradingApiClient;
        private readonly IPortfolioService _portfolioService;
        private readonly IAccountMarginService _accountMarginService;
        private readonly IMarketsService _marketsService;
        private readonly IStreamerTracker _streamerTracker;
        private readonly IInteractionService _interactionService;
        private readonly ILocalizationRegistry _localizationRegistry;
        private readonly IEventAggregator _eventAggregator;
        private readonly ISessionManager _sessionManager;
        private readonly ISession _session;
        private readonly ILoginFlowManager _loginFlowManager;
        private readonly IWatchlistFactory _watchlistFactory;
        private readonly IAccountFundsChecker _accountFundsChecker;
        private readonly IPriceSubscriptionService _priceSubscriptionManager;

        public ChangeClientAccountFlowManager(
        IPortfolioService portfolioService,
        IInteractionService interactionService,
        ILocalizationRegistry localizationRegistry,
        IEventAggregator eventAggregator,
        ISessionManager sessionManager,
        ILoginFlowManager loginFlowManager,
        IAccountMarginService accountMarginService,
        IMarketsService marketsService,
        IStreamerTracker streamerTracker,
        ITradingApiService tradingApiClient,
        IWatchlistFactory watchlistFactory,
        IPriceSubscriptionService priceSubscriptionManager,
        ISession session,
        IAccountFundsChecker accountFundsChecker)
        {
            _portfolioService = portfolioService;
            _interactionService = interactionService;
            _localizationRegistry = localizationRegistry;
            _eventAggregator = eventAggregator;
            _sessionManager = sessionManager;
            _loginFlowManager = loginFlowManager;
            _accountMarginService = accountMarginService;
            _marketsService = marketsService;
            _watchlistFactory = watchlistFactory;
            _streamerTracker = streamerTracker;
            _tradingApiClient = tradingApiClient;
            _session = session;
            _accountFundsChecker = accountFundsChecker;
            _priceSubscriptionManager = priceSubscriptionManager;
        }

        public async Task Start()
        {
            // The busy dialog and UI block stay up until either the success path below or OnError
            // closes them; both paths undo them.
            _interactionService.ShowBusyDialog(int.MaxValue, ChangingAccountTextKey);
            _interactionService.BlockUI(int.MaxValue);

            try
            {
                // Stopping streamers runs on the thread pool and finishes before the clears;
                // the server requests are awaited together before anything new is applied.
                var stopSteamersTask = Task.Run(StopStreamers);
                await stopSteamersTask;

                // These are cleared only after streamers have stopped, so no streamed update can
                // refill them with data of the old account.
                _priceSubscriptionManager.Clear();
                _marketsService.Clear();
                _watchlistFactory.Clear();

                // Started without awaiting, so the margin and settings requests run at the same
                // time.
                var clientAccountMarginTask = _tradingApiClient.TradingApiV2.GetClientAccountMargin();

                var settingsTask = _tradingApiClient.GetServerSettings(new ApiClientApplicationMessageTranslationRequestDTO
                    {
                        InterestedTranslationKeys = ServerSettings.GetAllKeysExceptOf(new[]
                            {
                                "TradingAPI_URL", 
                                "DMATradingAPI_URL", 
                                "LightStreamer_URL"
                            }),
                        CultureId = _localizationRegistry.CurrentProvider.CultureId, 
                        AccountOperatorId = _session.ActiveClientAccount.AccountOperatorId
                    });

                // If either request fails, the exception leaves here for the catch before anything
                // from the responses is applied.
                await Task.WhenAll(stopSteamersTask, clientAccountMarginTask, settingsTask);

                _sessionManager.ApplyServerSettings(settingsTask.Result.TranslationKeyValuePairs.Cast<INameValuePair<string>>().ToArray());
                _accountMarginService.AddAccountMargin(clientAccountMarginTask.Result);
                // LogonClientAccount may be null, in which case a null demo expiry is passed.
                _accountFundsChecker.CheckForZeroFunds(clientAccountMarginTask.Result.Cash, _session.UserType, _session.LogonClientAccount?.DaysUntilExpiryForDemo);

                // Streaming restarts only after settings and margin for the new account are in
                // place, and the portfolio is reloaded after that.
                await Task.Run(StartStreamers);
                await _portfolioService.RequestPortfolioData(true);
            }
            catch (Exception e)
            {
                // Returning here skips the success cleanup and the ClientAccountChangedEvent;
                // OnError does its own UI cleanup.
                OnError(new ErrorDTO {Exception = e});
                return;
            }

            _interactionService.UnblockUI();
            _interactionService.CloseAllWebViews();
            _interactionService.CloseBusyDialog();

            // Published last, after the UI is unblocked and the new account's data has been
            // loaded.
            _eventAggregator.GetEvent<ClientAccountChangedEvent>()
            .Publish(EventArgs.Empty);
        }

        private void StopStreamers()
        {
            // The tracker is stopped before its streamers; StartStreamers uses the reverse order.
            _streamerTracker.Stop();
            _streamerTracker.StopStreamers();
        }

        private void StartStreamers()
        {
            _streamerTracker.StartStreamers();
            _streamerTracker.Start();
        }

        private void OnError(ErrorDTO dto)
        {
            _interactionService.UnblockUI();
            _interactionService.CloseAllWebViews();
            _interactionService.CloseBusyDialog();

            // Only the tracker is restarted here, not the streamers stopped by StopStreamers.
            _streamerTracker.Start();

            // With isSilent true, LoginFlowManager.Logout skips the session-change check and the
            // confirmation dialog, so the user goes straight back to the login view.
            _loginFlowManager.Logout(true);
            _interactionService.ShowDialog<LoginView, TerminalLoginViewModel>(model =>
                {
                    // The status text is the localized error prefix followed directly by the
                    // message built from the caught exception.
                    model.StatusMessage = _localizationRegistry.CurrentProvider.GetString(ChangingAccountErrorTextKey) + dto.BuildMessage(_localizationRegistry);
                });        
        }
    }
}
