/*
 * Shows the user's open trading positions as grid rows and keeps them current. A row strategy,
 * chosen by the amalgamate flag and built by the injected factory, turns each positions snapshot
 * into rows in Items after the snapshot's markets are fetched; price snapshots also go through it.
 * The expand-all flag works both ways: setting it expands or collapses every expandable row and
 * saves the preference, and a row's own expand change recomputes the flag. Column visibility
 * follows the session and its server settings whenever the grid state changes. The event
 * subscriptions made in the constructor are removed in OnClose.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using GALVENO.UI.ViewModels;
using IxneDor.Business.Events;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Events;
using GALVENO.UI.GridView;
using GALVENO.UI.Interfaces;
using SolnoTix.Controls;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Settings;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.Strategies;
using SolnoTix.TerminalModule.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels;
using SolnoTix.UI.ViewModels.Dialogs;
using SolnoTix.UI.Views.Dialogs;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList
{
    public class OpenPositionsListViewModel : GridViewModel<IDataRow>, IStatefulAware
    {
        /// <summary>
        /// Initial amalgamate value, and the fallback when restored state carries no value.
        /// </summary>
        internal const bool DefaultIsAmalgamate = true;
        /// <summary>
        /// These names must match the grid's column names, because GridState hides or shows columns
        /// by name.
        /// </summary>
        internal const string MarginReqColumnName = "MarginReq";
        internal const string ProfileNameColumnName = "ProfileName";
        internal const string AccountNameColumnName = "TradingAccountName";
        internal const string AccountCodeColumnName = "TradingAccountCode";
        internal const string PipPointPnlColumnName = "PipPointPnl";
        internal const string BreakevenPriceColumnName = "BreakevenPrice";

        /// <summary>
        /// Localization keys for the expand button tooltip; when all rows are expanded the tooltip
        /// offers to collapse them.
        /// </summary>
        internal const string ExpandAllKey = "OpenPositionsView_ExpandAll";
        internal const string CollapseAllKey = "OpenPositionsView_CollapseAll";

        private readonly IInteractionService _interactionService;
        private readonly IObjectFactory _openPositionListFactory;
        private readonly ITradingService _tradingService;
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly IMarketsService _marketsService;
        private readonly ISession _session;
        private readonly IPortfolioService _portfolioService;
        private readonly IClientPreferenceSettings _clientPreferenceSettings;
        /// <summary>
        /// Replaced whenever IsAmalgamate changes; it decides how positions become rows and whether
        /// expand-all applies.
        /// </summary>
        private IRowStrategy _rowStrategy;
        /// <summary>
        /// Set when the localization is changing so that the next ClientPreferenceLoaded event is
        /// skipped once.
        /// </summary>
        private bool _ignoreClientPreferences;
        private bool _isBusy;
        private bool _isAmalgamate = DefaultIsAmalgamate;
        private string _tradingAccountNameFilter;
        private bool _isAllExpanded;

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                Set(ref _isBusy, value);
            }
        }

        public override string GridId => "OpenPositionsViewModel";

        public override ICommonGridPropertyViewModel PropertyModel => _propertyRegistry.Properties.OpenPositions;

        public bool IsAmalgamate
        {
            get { return _isAmalgamate; }
            set
            {
                // When Set reports a change, OnRowStrategyChanged rebuilds the rows; the filter
                // visibility depends on IsAmalgamate, so it is raised as well.
                if (Set(ref _isAmalgamate, value, OnRowStrategyChanged))
                    OnPropertyChanged(nameof(IsAccountNameFilterVisible));
            }
        }

        public bool IsAccountNameFilterVisible
        {
            get
            {
                // Per-account filtering only applies when positions are not merged and the session
                // is a trading advisor account.
                return !IsAmalgamate && IsTradingAdvisorAccount;
            }
        }

        public bool IsTradingAdvisorAccount => _session.IsTradingAdvisorAccount;

        public string TradingAccountNameFilter
        {
            get { return _tradingAccountNameFilter; }
            set
            {
                Set(ref _tradingAccountNameFilter, value);
            }
        }
        
        /// <summary>
        /// A missing session or missing server settings counts as hidden.
        /// </summary>
        private bool IsMarginReqColumnVisible => _session?.ServerSettings?.ShowMargin == true;

        public bool IsAllExpanded 
        { 
            get { return _isAllExpanded; } 
            set 
            { 
                // A change pushes the value to every expandable row and to the preferences, and
                // the tooltip text flips.
                if(Set(ref _isAllExpanded, value, OnIsAllExpandedChanged))
                OnPropertyChanged(nameof(ExpandAllToolTip));
            } 
        }

        public bool IsExpandAllVisible => _rowStrategy.CanExpandAll;

        public string ExpandAllToolTip => GetString(IsAllExpanded ? CollapseAllKey : ExpandAllKey, false);
        
        private bool IsPipPointPnlColumnVisible => _session?.ServerSettings.IsPipPointPnlVisible == true;

        public bool IsBreakevenPriceColumnVisible => _session?.ServerSettings.AllowHedge == true;

        public IAlertCommands AlertCommands { get; }
        public IDelegateCommand CloseMarketPositionsCommand { get; }

        public IDelegateCommand CloseAllPositionsCommand { get; }

        public IDelegateCommand CloseMarketBuyPositionsCommand { get; }

        public IDelegateCommand CloseMarketSellPositionsCommand { get; }

        public IDelegateCommand ExpandAllCommand { get; }

        public IDelegateCommand<int> ShowMarketInfoCommand { get; }

        /// <summary>
        /// Dealing is off for cash equities accounts.
        /// </summary>
        public bool CanDeal => !_session.ActiveClientAccount.IsCashEquitiesAccount(_session.ActiveTradingAccount);
        
        public OpenPositionsListViewModel(ITradingService tradingService, IEventAggregator eventAggregator,
            ILocalizationRegistry localizationRegistry, IPortfolioService portfolioService,
            IPropertyRegistry propertyRegistry, IMarketsService marketsService, ISession session, 
            IObjectFactory openPositionListFactory, IAlertCommands alertCommands,
            IClientPreferenceSettings clientPreferenceSettings, IInteractionService interactionService, IBrandedApplication brandedApplication)
            : base(localizationRegistry, eventAggregator)
        {
            _portfolioService = portfolioService;
            _propertyRegistry = propertyRegistry;
            _marketsService = marketsService;
            _session = session;
            _tradingService = tradingService;
            _openPositionListFactory = openPositionListFactory;
            AlertCommands = alertCommands;
            _clientPreferenceSettings = clientPreferenceSettings;
            _interactionService = interactionService;
            // The strategy must exist before IsExpandAllVisible or any event handler reads it.
            SetRowStrategy();
            CloseMarketPositionsCommand = new DelegateCommandEx(OnCloseMarketPositionsCommand, CanCloseMarketPositionsCommand);
            CloseAllPositionsCommand = new DelegateCommandEx(OnCloseAllPositionsCommand, CanCloseAllPositionsCommand);
            CloseMarketSellPositionsCommand = new DelegateCommandEx(OnCloseMarketSellPositionsCommand, CanCloseMarketSellPositionsCommand);
            CloseMarketBuyPositionsCommand = new DelegateCommandEx(OnCloseMarketBuyPositionsCommand, CanCloseMarketBuyPositionsCommand);
            ExpandAllCommand = new DelegateCommandEx(OnExpandAllCommand);

            // In non-debug configurations ShowMarketInfoCommand stays null.
            if (brandedApplication.Configuration.IsDebugMode)
            {
                ShowMarketInfoCommand = new DelegateCommandEx<int>(OnShowMarketInfoCommand);
            }

            // Most handlers are marshalled to the UI thread; the prices subscription has no thread
            // option, so under Prism's default it runs on the publisher's thread.
            EventAggregator.GetEvent<GlobalSettingsChangedEvent>().Subscribe(OnGlobalSettingsChanged, ThreadOption.UIThread);
            EventAggregator.GetEvent<OpenPositionsSnapshotChangedEvent>().Subscribe(OnOpenPositionChanged, ThreadOption.UIThread);
            EventAggregator.GetEvent<PricesSnapshotChangedEvent>().Subscribe(OnPricesChanged);
            EventAggregator.GetEvent<ClientPreferenceLoadedEvent>().Subscribe(OnClientPreferenceLoaded, ThreadOption.UIThread);
            EventAggregator.GetEvent<LocalizationChangingEvent>().Subscribe(OnLocalizationChanging, ThreadOption.UIThread);
            EventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerSettingsChanged, ThreadOption.UIThread);

            // The setter's callback runs only on a change, so when the stored preference equals
            // the current false value nothing would be applied; the explicit call makes sure rows
            // and preference agree.
            IsAllExpanded = _propertyRegistry.Properties.ClientPreference.ExpandAmalgamatedPositions;
            OnIsAllExpandedChanged();
        }

        

        /// <summary>
        /// Constant identifier returned for IStatefulAware.
        /// </summary>
        public string Key => "OpenPositions00000000-0000-0000-0000-000000000000";

        public void RestoreState(object state)
        {
            // A null state or one of another type leaves the current settings untouched.
            var stat = state as OpenPositionsState;

            if (stat == null)
                return;

            // Setting a different value here rebuilds the row strategy and the rows.
            IsAmalgamate = stat.IsAmalgamate ?? DefaultIsAmalgamate;

            // The filter is restored only for advisor accounts; the explicit notification makes
            // the UI re-read it even when the value did not change.
            if (IsTradingAdvisorAccount)
            {
                TradingAccountNameFilter = stat.TradingAccountNameFilter;
                OnPropertyChanged(nameof(TradingAccountNameFilter));
            }
        }

        public object GetCurrentState(GetStateAction action)
        {
            // Only the amalgamate flag and the account filter are saved.
            var stat = new OpenPositionsState()
            {
                IsAmalgamate = IsAmalgamate,
                TradingAccountNameFilter = TradingAccountNameFilter
            };

            return stat;
        }

        public IGridView GridView { get; set; }

        private void OnShowMarketInfoCommand(int id)
        {
            // An unknown id opens nothing.
            var market = _marketsService.GetMarket(id);
            if (market != null)
            {
                _interactionService.ShowDialog<ObjectView, ObjectViewModel>(m => m.Item = market);
            }
        }

        private void OnExpandAllCommand()
        {
            IsAllExpanded = !IsAllExpanded;
        }

        private bool CanCloseMarketBuyPositionsCommand()
        {
            // The toolbar commands forward to the selected row's own commands; with no selection
            // they are disabled.
            return SelectedItem?.CloseMarketBuyPositionsCommand.CanExecute() == true;
        }

        private void OnCloseMarketBuyPositionsCommand()
        {
            SelectedItem?.CloseMarketBuyPositionsCommand.Execute();
        }

        private bool CanCloseMarketSellPositionsCommand()
        {
            return SelectedItem?.CloseMarketSellPositionsCommand.CanExecute() == true;
        }

        private void OnCloseMarketSellPositionsCommand()
        {
            SelectedItem?.CloseMarketSellPositionsCommand.Execute();
        }

        private bool CanCloseAllPositionsCommand()
        {
            // Enabled as soon as the grid has rows, whatever is selected; execution asks the
            // trading service to close all positions.
            return HasItems;
        }

        private void OnCloseAllPositionsCommand()
        {
            _tradingService.CloseAllPositions();
        }

        private bool CanCloseMarketPositionsCommand()
        {
            return SelectedItem?.CloseMarketPositionsCommand?.CanExecute() == true;
        }

        private void OnCloseMarketPositionsCommand()
        {
            // Checked again because the command can be invoked after the selection or prices have
            // changed.
            if (CanCloseMarketPositionsCommand())
            {
                SelectedItem.CloseMarketPositionsCommand.Execute();
            }
        }

        protected override void OnGridStateChanged()
        {
            // GridState is null until the grid has a state; there is nothing to adjust yet.
            if (GridState == null)
                return;

            // ProfileName is shown or hidden both ways, while the three columns below are only
            // ever hidden here.
            GridState.SetIsHiddenColumn(ProfileNameColumnName, !IsTradingAdvisorAccount);

            if (!IsPipPointPnlColumnVisible)
                GridState.HideColumn(PipPointPnlColumnName);

            if (!IsMarginReqColumnVisible)
                GridState.HideColumn(MarginReqColumnName);

            if (!IsBreakevenPriceColumnVisible)
                GridState.HideColumn(BreakevenPriceColumnName);

            SetTradingAccountVisibility();
        }

        protected override void SetDefaultGridState(GridState state, IGridView grid)
        {
            base.SetDefaultGridState(state, grid);
            // The default layout shows the pip or point P&L column only when the server allows it.
            state[PipPointPnlColumnName].IsVisible = IsPipPointPnlColumnVisible;
        }

        private void OnIsAllExpandedChanged()
        {
            // Only expandable rows are touched; the value is then stored as the client preference.
            Items.Where(e => e.IsExpandable).Foreach(e => e.IsExpanded = IsAllExpanded);
                       
            _clientPreferenceSettings.ExpandAmalgamatedPositions = IsAllExpanded;
        }
        
        private void OnLocalizationChanging(LocalizationChangingEventArgs arg)
        {
            // The localization change leads to a preference reload; this flag lets that reload
            // pass without overwriting the current expand state.
            _ignoreClientPreferences = true;
        }

        private void OnClientPreferenceLoaded(object args)
        {
            // Consumes the flag, so only one load is skipped.
            if (_ignoreClientPreferences)
            {
                _ignoreClientPreferences = false;
                return;
            }
            IsAllExpanded = _propertyRegistry.Properties.ClientPreference.ExpandAmalgamatedPositions;

            OnIsAllExpandedChanged();
        }

        private void OnServerSettingsChanged(IServerSettings serverSettings)
        {
            // Assigning null first means the final assignment is a different value from the one in
            // place, even when the same object is put back.
            var gridState = GridState ?? new GridState();
            GridState = null;

            if (!serverSettings.IsPipPointPnlVisible)
                gridState.HideColumn(PipPointPnlColumnName);

            GridState = gridState;
        }

        public override void OnLoad()
        {
            base.OnLoad();
            // Loads the current snapshot, because the snapshot event only delivers later changes.
            FillData();
            OnPropertyChanged(nameof(TradingAccountNameFilter));
        }

        protected override void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsCollectionChanged(sender, e);
            // CloseAllPositions depends on HasItems, so every change to the row collection
            // re-evaluates it.
            CloseAllPositionsCommand.RaiseCanExecuteChanged();
        }

        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
            // These three commands depend on the selected row.
            CloseMarketPositionsCommand.RaiseCanExecuteChanged();
            CloseMarketSellPositionsCommand.RaiseCanExecuteChanged();
            CloseMarketBuyPositionsCommand.RaiseCanExecuteChanged();
        }

        public override void OnClose()
        {
            // Removes each of the six subscriptions made in the constructor.
            EventAggregator.GetEvent<GlobalSettingsChangedEvent>().Unsubscribe(OnGlobalSettingsChanged);
            EventAggregator.GetEvent<OpenPositionsSnapshotChangedEvent>().Unsubscribe(OnOpenPositionChanged);
            EventAggregator.GetEvent<PricesSnapshotChangedEvent>().Unsubscribe(OnPricesChanged);
            EventAggregator.GetEvent<ClientPreferenceLoadedEvent>().Unsubscribe(OnClientPreferenceLoaded);
            EventAggregator.GetEvent<LocalizationChangingEvent>().Unsubscribe(OnLocalizationChanging);
            EventAggregator.GetEvent<ServerSettingsChangedEvent>().Unsubscribe(OnServerSettingsChanged);
            base.OnClose();
        }

        private void OnGlobalSettingsChanged(EventArgs obj)
        {
            // Existing rows are refreshed in place through their data sources; nothing is rebuilt.
            RefreshPositions();
        }

        private async void OnOpenPositionChanged(OpenPosition[] positions) {
            // Handlers are detached before the strategy changes Items so that removed rows stop
            // calling back; they are attached again below only when expand-all applies.
            Items.Foreach(e =>
            {
                e.PropertyChanged -= OnRowPropertyChanged;
            });

            // An empty snapshot clears the grid and returns before any market lookup.
            if (positions.IsEmpty()) {
                Items.Clear();
                return;
            }

            // One lookup per market: three positions on markets 5, 5 and 9 give the ids [5, 9].
            var marketIds = positions.Select(p => p.MarketId).Distinct().ToArray();

            var markets = await _marketsService.GetMarketsAsync(marketIds);

            try
            {
                // The strategy merges the snapshot into the existing rows.
                _rowStrategy.OnOpenPositionChanged(positions, Items, markets);
            }
            catch (Exception e)
            {
                // On failure the grid state is logged, the default layout is restored and the rows
                // are rebuilt from an empty list; the retry runs outside the try block.
                LogError(e);
                RestoreDefaultsCommand.Execute(GridView);
                Items.Clear();
                _rowStrategy.OnOpenPositionChanged(positions, Items, markets);
            }
            
            if (_rowStrategy.CanExpandAll)
            {
                // Applies the current expand-all value to new rows before handlers are attached,
                // so these changes do not feed back into OnRowPropertyChanged.
                OnIsAllExpandedChanged();

                Items.Foreach(e =>
                {
                    e.PropertyChanged += OnRowPropertyChanged;
                });
            }
        }

        private void LogError(Exception e)
        {
            try
            {
                // The grid state is published for saving and its XML logged; any failure here is
                // logged as an error so the recovery in the caller goes on.
                EventAggregator.GetEvent<SaveGridStateEvent>().Publish(GridState);
                Logger.Warning($"OnOpenPositionChanged {GridState.ToXml()}", e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void OnRowPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IDataRow.IsExpanded) && _rowStrategy.CanExpandAll)
            {
                // A mixed result keeps the current flag: rows true, true give true; rows true,
                // false give null, and IsAllExpanded stays as it was.
                IsAllExpanded = GetAllItemsIsExpanded() ?? IsAllExpanded;
            }
        }

        private bool? GetAllItemsIsExpanded()
        {
            // Stays null when there are no expandable rows; it becomes null again as soon as two
            // rows differ.
            bool? first = null;

            foreach (var item in Items.Where(x => x.IsExpandable))
            {
                if (first == null)
                {
                    first = item.IsExpanded;
                    continue;
                }

                if (first != item.IsExpanded)
                {
                    return null;
                }
            }

            return first;
        }

        private void OnPricesChanged(Dictionary<int, PriceDTO> prices)
        {
            // The row commands are re-evaluated after each price update.
            _rowStrategy.OnPricesChanged(prices, Items);
            CloseMarketSellPositionsCommand.RaiseCanExecuteChanged();
            CloseMarketBuyPositionsCommand.RaiseCanExecuteChanged();
            CloseMarketPositionsCommand.RaiseCanExecuteChanged();
        }
                
        private void OnRowStrategyChanged()
        {
            // The new strategy must be in place before FillData rebuilds the rows with it; the
            // account columns then follow the new amalgamate value.
            SetRowStrategy();
            FillData();
            SetTradingAccountVisibility();
        }

        private void SetTradingAccountVisibility()
        {
            if (GridState == null)
                return;

            GridState.SetIsHiddenColumn(AccountNameColumnName, !IsAccountNameFilterVisible);
            GridState.SetIsHiddenColumn(AccountCodeColumnName, !IsAccountNameFilterVisible);
        }

        private void FillData()
        {
            // OnOpenPositionChanged is async void, so this call returns before the markets are
            // fetched and the rows are built.
            OnOpenPositionChanged(_portfolioService.GetOpenPositions());
        }
        
        private void SetRowStrategy()
        {
            // The factory picks the strategy from the amalgamate flag; the grid columns and the
            // expand button's visibility are then refreshed for it.
            _rowStrategy = _openPositionListFactory.CreateRowStrategy(IsAmalgamate);
            OnGridStateChanged();

            OnPropertyChanged(nameof(IsExpandAllVisible));
        }

        private void RefreshPositions()
        {
            // Each row recomputes its values from its data source; the set of rows does not
            // change.
            Items.ForEach(e => e.DataSource.UpdateRow());
        }
    }
}
