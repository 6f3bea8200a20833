/*
 * Runs the account details grid's two bulk actions: closing every open position and cancelling
 * every pending order, each through a confirmation dialog. RiseAllCanExecute recomputes whether
 * the two actions are available. It runs at construction, on each pending-orders or open-positions
 * snapshot event delivered on the UI thread, and after each session status change. Grid column
 * settings come from the account details entry in the property registry. OnClose removes both
 * snapshot subscriptions before the base class finishes closing.
 */
using System;
using System.Linq;
using IxneDor.Interfaces.Localization;
using SolnoTix.Interfaces;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Portfolio;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Commands;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Dialogs.Positions;
using SolnoTix.TerminalModule.ViewModels.Dialogs.Trading;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using GALVENO.UI.ViewModels;
using SolnoTix.Services;
using SolnoTix.UI.ViewModels;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels
{
    /// <summary>
    /// Акаунт (Рахунок). Компонент з Таблицею
    /// </summary>
    public class AccountDetailsViewModel : AccountDetailsViewModelBase
    {
        private readonly IPropertyRegistry _propertyRegistry;
        /// <summary>
        /// The two factories are invoked each time a command runs, to get the dialog model that
        /// _interactionService shows for confirmation.
        /// </summary>
        private readonly Func<CloseAllPositionsViewModel> _getCloseAllPositionsViewModel;
        private readonly Func<CancelAllOrdersViewModel> _getCancelAllOrdersViewModel;
        private readonly IPriceProvider _priceProvider;
        private readonly IPortfolioService _portfolioService;
        private readonly IInteractionService _interactionService;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Закрити усі Позиції
        /// </summary>
        public IDelegateCommand CloseAllPositionsCommand { get; }

        /// <summary>
        /// Видалити усі ордери
        /// </summary>
        public IDelegateCommand RemoveAllOrdersCommand { get; }

        /// <summary>
        /// Модель властивостей сітки
        /// </summary>
        public override ICommonGridPropertyViewModel PropertyModel => _propertyRegistry.Properties.AccountDetails;

        /// <summary>
        /// The commands are created before the subscriptions, and RiseAllCanExecute runs last so
        /// the buttons reflect the portfolio at construction instead of waiting for the first
        /// snapshot event.
        /// </summary>
        public AccountDetailsViewModel(IPriceProvider priceProvider, IDataFormatter dataFormatter,
            IEventAggregator eventAggregator, ILocalizationRegistry localizationRegistry,
            IPortfolioService portfolioService, IInteractionService interactionService,
            IPropertyRegistry propertyRegistry, IAccountMarginService accountMarginService,
            Func<CloseAllPositionsViewModel> getCloseAllPositionsViewModel,
            Func<CancelAllOrdersViewModel> getCancelAllOrdersViewModel)
            : base(dataFormatter, localizationRegistry, eventAggregator, accountMarginService)
        {
            _eventAggregator = eventAggregator;
            _priceProvider = priceProvider;
            _portfolioService = portfolioService;
            _interactionService = interactionService;
            _propertyRegistry = propertyRegistry;
            _getCloseAllPositionsViewModel = getCloseAllPositionsViewModel;
            _getCancelAllOrdersViewModel = getCancelAllOrdersViewModel;

            CloseAllPositionsCommand = new DelegateCommandEx(OnCloseAllPositions, CanCloseAllPositions);
            RemoveAllOrdersCommand = new DelegateCommandEx(OnRemoveAllOrders, CanRemoveAllOrders);

            // The handlers ignore the event payload and only trigger a fresh query of the
            // portfolio service through the CanExecute methods.
            _eventAggregator.GetEvent<PendingOrdersSnapshotChangedEvent>()
                .Subscribe(OnPendingOrdersSnapshotChanged, ThreadOption.UIThread);

            _eventAggregator.GetEvent<OpenPositionsSnapshotChangedEvent>()
                .Subscribe(OnOpenPositionsSnapshotChanged, ThreadOption.UIThread);

            RiseAllCanExecute();
        }

        /// <summary>
        /// Enabled while the portfolio service counts at least one order; a count of 0 disables
        /// Remove all orders.
        /// </summary>
        private bool CanRemoveAllOrders()
        {
            return _portfolioService.CountOrders() > 0;
        }

        /// <summary>
        /// Enabled only when at least one open position sits in a market whose status summary is
        /// Normal; an empty portfolio returns false without querying prices.
        /// </summary>
        private bool CanCloseAllPositions()
        {
            var positions = _portfolioService.GetOpenPositions();
            if (positions.Length == 0) return false;

            // Any stops at the first Normal market. For example, with two positions where only the
            // second market is Normal, the result is true after two status lookups.
            return positions.Any(p => _priceProvider.GetStatusSummary(p.MarketId) == MarketStatusSummary.Normal);
        }

        private void OnOpenPositionsSnapshotChanged(OpenPosition[] positions)
        {
            RiseAllCanExecute();
        }

        private void OnPendingOrdersSnapshotChanged(PendingOrdersSnapshotChangedEventArgs args)
        {
            RiseAllCanExecute();
        }

        private void OnRemoveAllOrders()
        {
            // Checked again at execution time because the portfolio may have emptied since
            // CanExecute was last raised; with no orders no dialog opens.
            if (_portfolioService.CountOrders() == 0) return;

            var deleteOrdersViewModel = _getCancelAllOrdersViewModel.Invoke();
            _interactionService.ShowAsyncConfirmation(deleteOrdersViewModel, false);
        }

        private void OnCloseAllPositions()
        {
            // Only the position count is rechecked here; the market status test lives in
            // CanCloseAllPositions.
            if (_portfolioService.CountPositions() == 0) return;

            var viewModel = _getCloseAllPositionsViewModel.Invoke();
            _interactionService.ShowAsyncConfirmation(viewModel, false);
        }

        /// <summary>
        /// Base handling runs first, then both commands are re-evaluated so their enabled state
        /// follows the new session state.
        /// </summary>
        protected override void OnSessionStatusChange(SolnoTix.Services.Events.SessionStatusChangedEventArgs args)
        {
            base.OnSessionStatusChange(args);
            RiseAllCanExecute();
        }

        /// <summary>
        /// Removes both snapshot subscriptions so a closed view model stops re-evaluating its
        /// commands, then lets the base class finish closing.
        /// </summary>
        public override void OnClose()
        {
            _eventAggregator.GetEvent<PendingOrdersSnapshotChangedEvent>()
                .Unsubscribe(OnPendingOrdersSnapshotChanged);

            _eventAggregator.GetEvent<OpenPositionsSnapshotChangedEvent>()
                .Unsubscribe(OnOpenPositionsSnapshotChanged);

            base.OnClose();
        }

        /// <summary>
        /// Raises CanExecuteChanged on both commands so that bound controls call CanRemoveAllOrders
        /// and CanCloseAllPositions again.
        /// </summary>
        private void RiseAllCanExecute()
        {
            RemoveAllOrdersCommand.RaiseCanExecuteChanged();
            CloseAllPositionsCommand.RaiseCanExecuteChanged();
        }
    }
}
