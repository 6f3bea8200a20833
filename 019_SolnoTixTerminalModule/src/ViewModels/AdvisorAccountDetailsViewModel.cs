/*
 * Lists the accounts that the trading advisor service manages, shows only one product type, and
 * keeps the list in step with events. The constructor subscribes to session, margin and
 * account-list events on the UI thread. It then starts the service, fills Items from the managed
 * accounts and filters the default view of Items by SelectedProductType. Margin events update
 * matching rows in place, account-list events add and remove rows, and logging out empties the
 * list. OnClose stops the service and removes the three subscriptions, which undoes the
 * constructor's setup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Interfaces;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using GALVENO.UI.Workspaces;
using SolnoTix.Services.Events;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.SessionManagement;
using SolnoTix.Services.TradingAdvisor;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList;
using SolnoTix.TerminalModule.Views.Docking;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels
{
    public class AdvisorAccountDetailsViewModel : ListViewModel<AdvisorAccountDetailsItemViewModel>
    {
        internal const string NoDataLoadedMessageKey = "InstrumentChart_NoData";
        private readonly ITradingAdvisorService _tradingAdvisorService;

        private readonly IDataFormatter _dataFormatter;
        private readonly IDockingService _dockingService;
        private string _selectedProductType;
        private string _dataLoadingMessage;

        public string[] ProductTypes { get; }

        public string SelectedProductType
        {
            get { return _selectedProductType; }
            set
            {
                // Each change re-runs AccountsFilter over every row. The constructor assigns this
                // only after AccountsView exists, because the callback refreshes that view.
                Set(ref _selectedProductType, value, () => AccountsView.Refresh());
            }
        }

        public ICollectionView AccountsView { get; }

        public string DataLoadingMessage
        {
            get { return _dataLoadingMessage; }
            set { Set(ref _dataLoadingMessage, value); }
        }

        public IDelegateCommand ShowPositionsCommand { get; }
        public IGridAware Grid { get; }

        public AdvisorAccountDetailsViewModel(IEventAggregator eventAggregator, ILocalizationRegistry localizationRegistry, ITradingAdvisorService tradingAdvisorService, IDataFormatter dataFormatter, IDockingService dockingService, IGridAware gridAware) : base(localizationRegistry, eventAggregator)
        {
            _tradingAdvisorService = tradingAdvisorService;
            _dataFormatter = dataFormatter;
            _dockingService = dockingService;
            Grid = AddChild(gridAware);
                                
            EventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChange, ThreadOption.UIThread);
            EventAggregator.GetEvent<ManagedAccountMarginChangedEvent>().Subscribe(OnManagedMarginChanged, ThreadOption.UIThread);
            EventAggregator.GetEvent<ManagedAccountsUpdatedEvent>().Subscribe(OnManagedAccountsUpdated, ThreadOption.UIThread);
            
            // Started before the service is asked for its managed accounts and product types.
            _tradingAdvisorService.Start();
            Items.Fill(GetTradingAccounts());
            // The default view is shared by every binding to Items, so the filter set here applies
            // to all of them.
            AccountsView = CollectionViewSource.GetDefaultView(Items);
            AccountsView.Filter = AccountsFilter;
            ProductTypes = _tradingAdvisorService.GetProductTypes();
            // Prefers "CFD" when the service offers it and falls back to the first product type.
            // With no product types the selection is null.
            SelectedProductType = ProductTypes.FirstOrDefault(p => p == "CFD") ?? ProductTypes.FirstOrDefault();

            ShowPositionsCommand = new DelegateCommandEx(OnShowPositions, CanShowPositions);
        }

        /// <summary>
        /// Reconciles the rows with the full account list by trading account id. Existing rows are
        /// kept, so their margin figures survive. Example: rows {1,2} and event {2,3} remove 1,
        /// keep 2 and add 3. Both sets are computed before Items changes.
        /// </summary>
        private void OnManagedAccountsUpdated(TradingAccount[] accounts)
        {         
            var removedItems = Items.Where(a => accounts.All(ac => ac.TradingAccountId != a.Account.TradingAccountId)).ToArray();
            var newItems = accounts.Where(a => Items.All(ac => ac.Account.TradingAccountId != a.TradingAccountId)).Select(account => new AdvisorAccountDetailsItemViewModel(_dataFormatter, account)).ToArray();
            
            foreach (var item in removedItems)
            {
                Items.Remove(item);
            }

            Items.AddRange(newItems);
        }

        private void OnShowPositions()
        {
            // Opens the open-positions panel unmerged and filtered by the selected account's name.
            // CanShowPositions guarantees a selected row here.
            var parameters = new OpenPositionsState { IsAmalgamate = false, TradingAccountNameFilter = SelectedItem.Account.TradingAccountName};
            _dockingService.OpenView(new PanelInfo(TerminalViews.OpenPositions, parameters));            
        }

        private bool CanShowPositions()
        {
            return SelectedItem != null;
        }

        protected override void OnSelectedItemChanged()
        {
            // Re-evaluates CanShowPositions, so the command is enabled only while a row is
            // selected.
            ShowPositionsCommand.RaiseCanExecuteChanged();
            base.OnSelectedItemChanged();
        }

        private void OnManagedMarginChanged(ManagedClientAccountMarginDTO[] margins)
        {
            margins.ForEach(UpdateAccountMargin);
        }

        private void OnSessionStatusChange(SessionStatusChangedEventArgs args)
        {
            // Only logout clears the rows. Other status changes leave them, and nothing here
            // reloads them.
            if (args.NewStatus == SessionStatus.LoggedOut)
            {
                Items.Clear();
            }
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            DataLoadingMessage = GetString(NoDataLoadedMessageKey, false);
            OnPropertyChanged(nameof(DataLoadingMessage));
        }
                
        public override void OnClose()
        {
            // Stops the service and drops the three subscriptions, so later events no longer reach
            // this view model.
            _tradingAdvisorService.Stop();
            EventAggregator.GetEvent<SessionStatusChangedEvent>().Unsubscribe(OnSessionStatusChange);
            EventAggregator.GetEvent<ManagedAccountMarginChangedEvent>().Unsubscribe(OnManagedMarginChanged);
            EventAggregator.GetEvent<ManagedAccountsUpdatedEvent>().Unsubscribe(OnManagedAccountsUpdated);
            base.OnClose();
        }

        private bool AccountsFilter(object item)
        {
            var account = item as AdvisorAccountDetailsItemViewModel;
            // Rows of any other type are hidden. The product match is exact, case-sensitive string
            // equality.
            return account != null && account.Account.ProductDescription == SelectedProductType;
        }

        private void UpdateAccountMargin(ManagedClientAccountMarginDTO margin)
        {
            // Matches by client account id, not trading account id, so one margin can update
            // several rows. ToArray collects the matches before any row is updated.
            Items.Where(a => a.Account.ClientAccountId == margin.ClientAccountId).ToArray().ForEach(a => a.UpdateMargin(margin));
        }
        
        private IEnumerable<AdvisorAccountDetailsItemViewModel> GetTradingAccounts()
        {
            // The query is lazy, so the service is read only when the result is enumerated.
            return
                (from account in _tradingAdvisorService.GetManagedAccounts()
                 select new AdvisorAccountDetailsItemViewModel(_dataFormatter, account));
        }
    }
}
