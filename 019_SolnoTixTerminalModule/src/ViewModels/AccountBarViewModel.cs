/*
 * Drives the account summary bar. It clears the displayed account figures when the session logs
 * out and decides when the close-all-positions and remove-all-orders commands are enabled.
 * Aggregator events delivered on the UI thread update two private flags from the latest position
 * and pending-order snapshots. Each handler then raises CanExecuteChanged so bound buttons query
 * the commands again. Both commands also require CanDeal. Running a command either hands off to
 * the trading service or opens a confirmation dialog.
 */
using System.Linq;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.ViewModels.Dialogs.Trading;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels
{
    public class AccountBarViewModel: AccountViewModelBase
    {
        private readonly IPortfolioService _portfolioService;
        private readonly IInteractionService _interactionService;
        private readonly ITradingService _tradingService;
        private readonly ISession _session;

        /// <summary>
        /// Set from the latest open-positions snapshot and cleared on logout. The close-all
        /// predicate combines it with CanDeal.
        /// </summary>
        private bool _canCloseAllPositionsExecute;
        private bool _canRemoveAllOrdersExecute;

        public IDelegateCommand CloseAllPositionsCommand { get; }
        public IDelegateCommand RemoveAllOrdersCommand { get; }
        /// <summary>
        /// False only when the active client account reports the active trading account as cash
        /// equities. If the session or client account is null, the comparison with true fails and
        /// dealing stays allowed.
        /// </summary>
        public bool CanDeal => !(_session?.ActiveClientAccount?.IsCashEquitiesAccount(_session.ActiveTradingAccount) == true);

        public AccountBarViewModel(
            IDataFormatter dataFormatter,
            IEventAggregator eventAggregator,
            IPortfolioService portfolioService,
            IInteractionService interactionService,
            ITradingService tradingService,
            ISession session)
            : base(dataFormatter, eventAggregator)
        {
            _portfolioService = portfolioService;
            _interactionService = interactionService;
            _tradingService = tradingService;
            _session = session;

            // Every subscription uses ThreadOption.UIThread, so handlers can set bound properties
            // and raise CanExecuteChanged without marshalling themselves.
            eventAggregator.GetEvent<ActiveAccountMarginChangedEvent>().Subscribe(OnAccountMarginChanged,
                ThreadOption.UIThread);
            eventAggregator.GetEvent<SessionStatusChangedEvent>()
                .Subscribe(OnSessionStatusChanged, ThreadOption.UIThread);
            eventAggregator.GetEvent<PendingOrdersSnapshotChangedEvent>()
                .Subscribe(OnPendingOrdersSnapshotChanged, ThreadOption.UIThread);
            eventAggregator.GetEvent<OpenPositionsSnapshotChangedEvent>()
                .Subscribe(OnOpenPositionChanged, ThreadOption.UIThread);
            CloseAllPositionsCommand = new DelegateCommandEx(OnCloseAllPositions,
                ()=>CanDeal && _canCloseAllPositionsExecute);
            RemoveAllOrdersCommand = new DelegateCommandEx(OnRemoveAllOrders, ()=>CanDeal && _canRemoveAllOrdersExecute);
        }

        private void OnSessionStatusChanged(SessionStatusChangedEventArgs args)
        {
            // Only a logout clears the figures and both flags. Any other status change keeps them
            // but still re-queries both commands, because CanDeal reads the session's current
            // accounts.
            if (args.NewStatus == SessionStatus.LoggedOut)
            {
                CurrencyValue = string.Empty;
                Cash = decimal.Zero;
                Margin = decimal.Zero;
                NetEquity = decimal.Zero;
                OpenTradeEquity = decimal.Zero;
                MarginIndicator = decimal.Zero;
                TradingResource = decimal.Zero;

                _canCloseAllPositionsExecute = false;
                _canRemoveAllOrdersExecute = false;
            }
            RemoveAllOrdersCommand.RaiseCanExecuteChanged();
            CloseAllPositionsCommand.RaiseCanExecuteChanged();
        }

        private void OnOpenPositionChanged(OpenPosition[] positions)
        {
            // An empty snapshot disables close-all: 0 positions gives false, 3 gives true.
            _canCloseAllPositionsExecute = positions.Length>0;
            CloseAllPositionsCommand.RaiseCanExecuteChanged();
        }

        private void OnPendingOrdersSnapshotChanged(PendingOrdersSnapshotChangedEventArgs args)
        {
            // Regular and DMA pending orders both count, so either list being non-empty enables
            // remove-all.
            _canRemoveAllOrdersExecute = args.PendingOrders.Any() || args.DmaPendingOrders.Any();
            RemoveAllOrdersCommand.RaiseCanExecuteChanged();
        }

        private void OnRemoveAllOrders()
        {
            // Rechecks the portfolio's current count rather than trusting the last snapshot flag.
            // With zero orders no dialog is shown.
            if (_portfolioService.CountOrders() == 0)
                return;
            // Cancellation is not done here; an asynchronous confirmation for
            // CancelAllOrdersViewModel is shown instead.
            _interactionService.ShowAsyncConfirmation<CancelAllOrdersViewModel>();
        }

        private void OnCloseAllPositions()
        {
            // Runs with no confirmation step, unlike remove-all.
            _tradingService.CloseAllPositions();
        }
        
    }
}
