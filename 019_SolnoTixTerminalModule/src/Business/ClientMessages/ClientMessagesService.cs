/*
 * Gathers the entries for the client-messages dialog and decides when that dialog opens.
 * InitializeMessages loads the server client messages into an array, and loads banners only once
 * per account per login. GetMessages yields, in order, the PII message, banners, the zero-funds
 * message, client messages and the share-dealing notice; both ShowMessages overloads drop nulls
 * and pass the result to the dialog view model. Each event has its own effect: login shows the
 * list, an account change reloads and shows it, logout resets per-login state, and ZeroFundsEvent
 * arms the zero-funds message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IxneDor.Collections;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.ClientMessages;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Services.ClientMessages;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.Views.Dialogs;
using Prism.Events;
using Telerik.Windows.Documents.Model;

namespace SolnoTix.TerminalModule.Business.ClientMessages
{
    public class ClientMessagesService : IClientMessagesService
    {
        private readonly IInteractionService _interactionService;
        private readonly ITradingApiService _tradingApiService;
        private readonly IEventAggregator _eventAggregator;
        private readonly ISession _session;

        /// <summary>
        /// Accounts whose banners were already fetched during this login; it is cleared on
        /// LoggedOut, so each account gets banners at most once per login.
        /// </summary>
        private readonly HashSet<int> _showedBannersAccounts = new HashSet<int>();
        /// <summary>
        /// Both arrays stay null until InitializeMessages completes, and GetMessages enumerates
        /// them directly, so InitializeMessages must run first.
        /// </summary>
        private IClientMessage[] _clientMessages;
        private IClientMessage[] _banners;
        private readonly ZeroFundsMessage _zeroFundsMessage;
        private readonly Func<BannerDTO, BannerMessage> _factoryBannerMessage;
        private readonly Func<ClientMessageDTO, ClientMessage> _factoryClientMessage;
        private readonly IPiiMessageProvider _piiMessageProvider;
        private readonly IDemoAccountMessageProvider _demoAccountMessageProvider;
        /// <summary>
        /// Maps each account of the login, the active one plus its linked accounts, to whether the
        /// zero-funds message was already shown for it.
        /// </summary>
        private readonly IDictionary<int, bool> _linkedAccounts;
        private IClientMessage _unsupportedDealingMessage;

        public ClientMessagesService(ITradingApiService tradingApiService, IEventAggregator eventAggregator,
            ISession session, IPiiMessageProvider piiMessageProvider, IDemoAccountMessageProvider demoAccountMessageProvider, 
            IInteractionService interactionService, Func<ClientMessageDTO, ClientMessage> factoryClientMessage, 
            Func<BannerDTO, BannerMessage> factoryBannerMessage, ZeroFundsMessage zeroFundsMessage)
        {
            _tradingApiService = tradingApiService;
            _eventAggregator = eventAggregator;
            _session = session;
            _factoryClientMessage = factoryClientMessage;
            _piiMessageProvider = piiMessageProvider;
            _demoAccountMessageProvider = demoAccountMessageProvider;
            _interactionService = interactionService;
            _factoryBannerMessage = factoryBannerMessage;
            _zeroFundsMessage = zeroFundsMessage;
            _linkedAccounts = new Dictionary<int, bool>();

            eventAggregator.GetEvent<ClientAccountChangedEvent>().SubscribeTask(OnClientAccountChanged);
            eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChanged);
            eventAggregator.GetEvent<LoadClientMessagesEvent>().Subscribe(ShowMessages);
            eventAggregator.GetEvent<ZeroFundsEvent>().Subscribe(OnZeroFunds);
        }

        public async Task InitializeMessages()
        {
            // This only sets the notice; clearing it is left to account change and logout, which
            // null it before reinitialising.
            if (_session.ActiveClientAccount.IsCashEquitiesAccount(_session.ActiveTradingAccount))
            {
                _unsupportedDealingMessage = new UnsupportedDealingMessage(_eventAggregator);
            }

            var clientMessages = await _tradingApiService.TradingApiV2.GetClientMessages(_session.ActiveClientAccount.CultureId);

            // Mandatory messages come first (true sorts after false, hence descending), then lower
            // Priority values; e.g. mandatory 5, optional 1, optional 3 give the order 5, 1, 3.
            _clientMessages = clientMessages.Select(_factoryClientMessage)
                                            .OrderByDescending(m => m.IsMandatory)
                                            .ThenBy(m => m.Priority)
                                            .Cast<IClientMessage>()
                                            .ToArray();

            if (_session.ServerSettings.ShowBanners && !_showedBannersAccounts.Contains(_session.ActiveClientAccount.ClientAccountId))
            {
                var banners = await _tradingApiService.GetBanners(_session.ActiveClientAccount.CultureId);

                // Banners without a usable link are dropped, and the rest are sorted by Order,
                // ascending.
                _banners = banners.Banners.Select(_factoryBannerMessage).Where(b => b.HasLink).OrderBy(e => e.Order).Cast<IClientMessage>().ToArray();
                // Recorded even when the filtered list is empty, so the server is not asked again
                // for this account until logout.
                _showedBannersAccounts.Add(_session.ActiveClientAccount.ClientAccountId);
            }
            else
            {
                // Empty rather than null, so GetMessages can still enumerate it; this also
                // discards banners left from a previous account.
                _banners = ArrayUtility<IClientMessage>.Empty;
            }
        }

        private async Task OnClientAccountChanged(EventArgs args)
        {
            // Cleared first because InitializeMessages only ever sets the notice, so a switch away
            // from a cash equities account would otherwise keep it.
            _unsupportedDealingMessage = null;

            await InitializeMessages();

            ShowMessages(ShowMode.ChangeAccount);
        }

        private void OnSessionStatusChanged(SessionStatusChangedEventArgs args)
        {
            switch (args.NewStatus)
            {
                case SessionStatus.LoggedIn:
                    // Dictionary.Add throws on a duplicate key. This relies on LoggedOut clearing
                    // the map before the next Active status, and on linked accounts not repeating
                    // the active account.
                    _linkedAccounts.Add(_session.ActiveClientAccount.ClientAccountId, false);
                    _session.ActiveClientAccount.LinkedClientAccounts.ForEach(acc => 
                    {
                        _linkedAccounts.Add(acc.ClientAccountId, false); 
                    });
                    // Runs after the map is filled, so the zero-funds check in GetMessages finds
                    // the active account.
                    ShowMessages(ShowMode.Login);
                    _demoAccountMessageProvider.ShowMessage();
                    break;
                case SessionStatus.LoggedOut:
                    _showedBannersAccounts.Clear();
                    _linkedAccounts.Clear();
                    _unsupportedDealingMessage = null;
                    break;
            }
        }

        private void OnZeroFunds(object obj)
        {
            // This only arms the message; it appears the next time the list is shown, if the other
            // conditions in GetMessages hold.
            _zeroFundsMessage.CanShow = true;
        }

        private void ShowMessages(ShowMode mode)
        {
            // ToArray forces the lazy GetMessages enumeration here, and that is when the
            // zero-funds flags are consumed.
            var messages = GetMessages().Where(e => e != null).ToArray();

            if (messages.IsNotEmpty())
            {
                _interactionService.ShowDialog<ClientMessagesListView, ClientMessagesListViewModel>(i =>
                {
                    i.Items.Init(messages);
                    if (mode == ShowMode.Login)
                        i.IsModal = true;
                });
            }
        }

        private void ShowMessages(object payload)
        {
            // Unlike the ShowMode overload, this handler for LoadClientMessagesEvent opens the
            // dialog without checking for an empty list and does not set IsModal.
            var messages = GetMessages().Where(e => e != null).ToArray();

            _interactionService.ShowDialog<ClientMessagesListView, ClientMessagesListViewModel>(i =>
            {
                i.Items.Init(messages);
            });
        }

        private IEnumerable<IClientMessage> GetMessages()
        {
            // The order of the yields is the order the dialog receives; any null the provider
            // returns is filtered out by the callers.
            yield return _piiMessageProvider.GetMessage();

            foreach (var banner in _banners)
            {
                yield return banner;
            }

            // Shown once per account per login. For example, with ZeroFundsEvent raised and the
            // active account mapped to false, this yields the message, resets CanShow and maps the
            // account to true. The next enumeration then skips it until logout clears the map.
            if (_zeroFundsMessage.CanShow && 
                _session.ServerSettings.Urls.AccountPagePattern != null && // show only server supports it
                _linkedAccounts.TryGetValue(_session.ActiveClientAccount.ClientAccountId, out var haveShowed) && !haveShowed)
            {
                _zeroFundsMessage.CanShow = false;
                _linkedAccounts[_session.ActiveClientAccount.ClientAccountId] = true;
                yield return _zeroFundsMessage;
            }

            foreach (var msg in _clientMessages)
            {
                yield return msg;
            }

            if (_unsupportedDealingMessage != null)
            {
                yield return _unsupportedDealingMessage;
            }
        }

        /// <summary>
        /// Selects whether the list dialog is modal; only Login is.
        /// </summary>
        private enum ShowMode
        {
            Login,
            ChangeAccount
        }
    }
}
