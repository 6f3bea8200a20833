/*
 * Keeps a grid of pending order rows in step with the portfolio. Rows are rebuilt through the
 * pending orders factory on each pending-orders snapshot event, and once on load from the
 * portfolio service's current orders. Price snapshot events only patch the Price of rows already
 * present, matched by market id. Both subscriptions are delivered on the UI thread. After each
 * rebuild, the selected-item hook re-evaluates the cancel-all command and re-raises notifications
 * for alert and attached-order bindings, while a nested grid model hides the profile column unless
 * the session is a trading advisor account.
 */
using System;
using System.Collections.Generic;
using IxneDor.Collections;
using IxneDor.Extensions;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using IxneDor.Interfaces.Localization;
using Prism.Events;
using GALVENO.UI.ViewModels;
using GALVENO.UI.ViewModels.Panels;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.TradingAdvisor;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Dialogs.Trading;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.UI.ViewModels.Dialogs;
using SolnoTix.UI.Views.Dialogs;
using GALVENO.Services.CiPrism;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Info;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Controls;
using GALVENO.UI.Business;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Performance.Counters;
using GALVENO.Services.Settings;
using Telerik.Windows.Controls;
using GALVENO.UI;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Orders
{
    public class PendingOrdersListViewModel : ListViewModel<PendingOrderViewModelBase>
    {
        private readonly IInteractionService _interactionService;
        /// <summary>
        /// Called once per cancel-all request to obtain the confirmation view model.
        /// </summary>
        private readonly Func<CancelAllOrdersViewModel> _getCancelAllOrdersViewModel;
        private readonly IPortfolioService _portfolioService;
        private readonly IPendingOrdersFactory _pendingOrdersFactory;
        private readonly ISession _session;
        private readonly IMarketsService _marketsService;

        /// <summary>
        /// Builds the list and follows the portfolio's pending order snapshots and the price snapshots;
        /// the rows are filled on load.
        /// </summary>
        public PendingOrdersListViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator,
            ISession session, IInteractionService interactionService,
            Func<CancelAllOrdersViewModel> getCancelAllOrdersViewModel, IPortfolioService portfolioService,
            IPropertyRegistry propertyRegistry, IAlertCommands alertCommands, IPendingOrdersFactory pendingOrdersFactory,
            IBrandedApplication application, IMarketsService marketsService)
            : base(localizationRegistry, eventAggregator)
        {
            _session = session;
            _interactionService = interactionService;
            _getCancelAllOrdersViewModel = getCancelAllOrdersViewModel;
            _portfolioService = portfolioService;
            _pendingOrdersFactory = pendingOrdersFactory;
            _marketsService = marketsService;
            AlertCommands = alertCommands;
            Grid = new PendingOrderGrid(propertyRegistry, session);

            // Enabled only while the list has rows and the active account may trade; it is
            // re-queried in OnSelectedItemChanged, which also runs after every snapshot rebuild.
            CancelAllOrdersCommand = new DelegateCommandEx(OnCancelAllOrdersCommand, () => HasItems && CanDeal);
            ShowMarketInfoCommand = new DelegateCommandEx<int>(OnShowMarketInfoCommand);

            EventAggregator.GetEvent<PendingOrdersSnapshotChangedEvent>().Subscribe(OnPendingOrdersSnapshotChanged, ThreadOption.UIThread);
            EventAggregator.GetEvent<PricesSnapshotChangedEvent>().Subscribe(OnPricesChanged, ThreadOption.UIThread);
        }

        public IAlertCommands AlertCommands { get; }

        /// <summary>
        /// True only when alert commands are available and the selected row has alerts; with no
        /// selection the result is false.
        /// </summary>
        public bool CanShowAlerts => AlertCommands.CanShowAlerts ? SelectedItem?.HasAlerts ?? false : false;

        public GridModel Grid { get; }

        public IDelegateCommand CancelAllOrdersCommand { get; }

        public IDelegateCommand<int> ShowMarketInfoCommand { get; }

        /// <summary>
        /// Trading is off when the client account reports the active trading account as a cash
        /// equities account, and that disables cancel-all.
        /// </summary>
        public bool CanDeal => !_session.ActiveClientAccount.IsCashEquitiesAccount(_session.ActiveTradingAccount);

        private void OnShowMarketInfoCommand(int id)
        {
            var market = _marketsService.GetMarket(id);
            // An id for which no market is found shows no dialog.
            if (market != null)
                _interactionService.ShowDialog<ObjectView, ObjectViewModel>(m => m.Item = market);
        }

        private void OnCancelAllOrdersCommand()
        {
            // Checks the portfolio service's order count rather than the list rows; with zero
            // orders no confirmation is shown.
            if (_portfolioService.CountOrders() == 0)
                return;

            var viewModel = _getCancelAllOrdersViewModel();

            _interactionService.ShowAsyncConfirmation(viewModel, false);
        }

		public override void OnLoad()
		{
			base.OnLoad();
			// Feeds the current portfolio data through the same handler the snapshot event uses,
			// so the first fill follows the same rules as later updates.
			OnPendingOrdersSnapshotChanged(new PendingOrdersSnapshotChangedEventArgs
			{
				PendingOrders = _portfolioService.GetPendingOrders(),
				DmaPendingOrders = _portfolioService.GetDmaPendingOrders()
			});
		}

		private void OnPricesChanged(Dictionary<int, PriceDTO> prices)
		{
			if (Items.Count == 0 || Items.IsEmpty())
				return;

			foreach (var order in Items)
			{
				PriceDTO price;
				// Rows whose market has no entry in this snapshot keep their previous price.
				if (prices.TryGetValue(order.MarketId, out price))
					order.Price = price;
			}
		}

		private async void OnPendingOrdersSnapshotChanged(PendingOrdersSnapshotChangedEventArgs args)
        {
            // Rows are cleared without calling the factory only when both the standard and the DMA
            // sets are empty.
            if (args.PendingOrders.IsEmpty() && args.DmaPendingOrders.IsEmpty())
            {
                Items.Clear();
                return;
            }

            // Fill replaces all rows with the standard orders. DMA orders are appended only for
            // DMA clients, so other sessions never show them.
            Items.Fill(await _pendingOrdersFactory.Build(args.PendingOrders, Grid));
            if (_session?.IsDmaClient ?? false)
                Items.AddRange(await _pendingOrdersFactory.Build(args.DmaPendingOrders, Grid));

            // Re-evaluates the commands and alert bindings now that the row set has changed.
            OnSelectedItemChanged();
        }

        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
            CancelAllOrdersCommand.RaiseCanExecuteChanged();
            // Raised by name so that bindings to these members re-read them after a selection or
            // row change.
            OnPropertyChanged(nameof(CanShowAlerts), "AmendAttachedOrdersCommand",
                "ChangeAttachedOrderCommand", "RemoveAttachedOrderCommand", "RemoveAllAttachedOrdersCommand");
        }

        private class PendingOrderGrid : GridModel
        {
            private readonly ISession _session;
            private const string ProfileColumnName = "ProfileName";

            public PendingOrderGrid(IPropertyRegistry propertyRegistry, ISession session)
                : base("PendingOrdersViewModel", propertyRegistry.Properties.PendingOrders)
            {
                _session = session;
            }

            protected override void OnGridStateChanged()
            {
                base.OnGridStateChanged();
                // Runs on every grid state change, so each newly set state hides the profile
                // column for any session that is not a trading advisor account.
                GridState?.SetIsHiddenColumn(ProfileColumnName, !_session.IsTradingAdvisorAccount);
            }
        }
    }
}
