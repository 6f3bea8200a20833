/*
 * Shared base for grids of instrument rows. It exposes commands for alerts, market search, a new
 * watchlist built from the current rows, and switching between tile and list display, and it ties
 * the News and ShowInfo columns to the server settings. While subscribed, it handles global
 * settings changes by refreshing each row's data and default trade amounts, and server settings
 * changes by rewriting column visibility in GridState. Selecting a row publishes
 * SelectedMarkerChangedEvent and clears IsSelected on the other rows. Closing releases every row's
 * price subscription and removes the event handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Controls;
using SolnoTix.UI.ViewModels;
using SolnoTix.Services;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.Views.Dialogs;
using IxneDor.Business.Events;
using SolnoTix.Services.Events;
using SolnoTix.Services.Settings;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Markets
{
    public abstract class InstrumentListViewModelBase<TView> : GridViewModel<TView>, IInstrumentListViewModelBase
        where TView : class, IInstrumentDataRow
    {
        /// <summary>
        /// Column names used both when server settings change and when a grid state is applied;
        /// HideColumn finds the columns by these names.
        /// </summary>
        private const string NewsColumnName = "News";
        private const string MarketInfoColumnName = "ShowInfo";

        private readonly IViewCommands _viewCommands;
        private bool _isTilesVisible;
        
        private IPropertyRegistry PropertyRegistry { get; } 

        protected IMarketsService MarketsService { get; }
        protected IInteractionService InteractionService { get; }
       
        protected ISession Session { get; } 

        /// <summary>
        /// False while no server settings are available.
        /// </summary>
        public bool IsNewsColumnVisible => Session.ServerSettings?.AllowNewsPanel ?? false;
        IEnumerable<IInstrumentDataRow> IInstrumentListViewModelBase.Items => Items;
       
        public bool IsMarketInfoColumnVisible => Session.ServerSettings?.IsMarketInfoVisible ?? false;

        public bool IsTilesVisible
        {
            get { return _isTilesVisible;}
            set { Set(ref _isTilesVisible, value); }
        }

        public IDelegateCommand<MarketOrderParameters> AddAlertCommand => InstrumentCommands.AddAlertCommand;
        public IDelegateCommand OpenSearchForMarketCommand => _viewCommands.OpenSearchForMarketCommand;
        public IDelegateCommand NewWatchlistCommand { get; }

        public IDelegateCommand ShowAsTilesCommand { get; }

        public IDelegateCommand ShowAsListCommand { get; }

        public IInstrumentCommands InstrumentCommands { get; }

        protected InstrumentListViewModelBase(
            IMarketsService marketsService, 
            IPropertyRegistry propertyRegistry,
            IInteractionService interactionService,
            ILocalizationRegistry localizationRegistry, 
            ISession session, 
            IEventAggregator eventAggregator,
            IInstrumentCommands instrumentCommands,
            IViewCommands viewCommands
            ) : base(localizationRegistry, eventAggregator)
        {
            MarketsService = marketsService;
            PropertyRegistry = propertyRegistry;
            InteractionService = interactionService;
            Session = session;
            InstrumentCommands = instrumentCommands;
            _viewCommands = viewCommands;
            NewWatchlistCommand =  new DelegateCommandEx(NewWatchListExecuted);
            ShowAsTilesCommand = new DelegateCommandEx(()=> IsTilesVisible = true);
            ShowAsListCommand = new DelegateCommandEx(() => IsTilesVisible = false);
        }

        private void NewWatchListExecuted()
        {
            // Every current row becomes a pre-checked entry keyed by MarketId, so the new
            // watchlist starts with all listed instruments.
            var instruments = Items.Select(item => new CheckableItemModel<int>(item.Name, item.MarketId, true)).ToArray();
            InteractionService.ShowDialog<CreateWatchlistView, CreateWatchlistViewModel>(model => model.Instruments = instruments);
        }

        private void OnGlobalSettingsChanged(EventArgs obj)
        {
            // Default trade amounts are read per market from PropertyRegistry and applied after
            // the row's data is refreshed.
            foreach (var row in Items)
            {
                var depositAmounts = PropertyRegistry.GetDefaultTradeAmounts(row.Data.Market);
                row.Data.Refresh();
                row.Data.SetDefaultAmounts(depositAmounts);
            }
        }

        private void OnServerSettingsChangedEvent(IServerSettings serverSettings)
        {
            // A null settings object leaves the columns as they are.
            if(serverSettings == null) return;
            // Edits the existing state, or a new one if there is none; GridState is cleared first,
            // so the final assignment goes from null to the edited state rather than from the
            // instance to itself.
            var gridState = GridState ?? new GridState();
            GridState = null;
            SetColumnVisibility(gridState, NewsColumnName, serverSettings.AllowNewsPanel);
            SetColumnVisibility(gridState, MarketInfoColumnName, serverSettings.IsMarketInfoVisible);
            GridState = gridState;
        }

        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
            // Publishes the selected market's id and trade amount, then clears IsSelected on all
            // other rows while leaving the selected row's own flag as it is. With no selection,
            // every row is cleared.
            if (SelectedItem != null)
            {
                EventAggregator.GetEvent<SelectedMarkerChangedEvent>().Publish(new SelectedMarkerChangedEventArgs(SelectedItem.MarketId, SelectedItem.Data.Amount));    
                Items.Except(new[] {SelectedItem}).ForEach(e=> e.IsSelected = false);
            }
            else
                Items.ForEach(e => e.IsSelected = false);
        }

        public override void OnClose()
        {
            // Rows are unsubscribed from prices and removed before the base close runs, and event
            // handlers are removed last.
            ClearItems();
            base.OnClose();
            UnsubscribeFromEvents();
        }

        protected void ClearItems()
        {
            // An empty list returns early without calling ResetDirty.
            if (Items.IsEmpty())
                return;

            // Each row's price subscription is released before the row leaves the list.
            Items.ForEach(e => e.Unsubscribe());
            Items.Clear();
            Items.ResetDirty();
        }

        protected virtual void SubscribeToEvents()
        {
            // Global settings are handled on the UI thread; server settings use Prism's default
            // option and run on the publisher's thread.
            EventAggregator.GetEvent<GlobalSettingsChangedEvent>().Subscribe(OnGlobalSettingsChanged, ThreadOption.UIThread);
            EventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerSettingsChangedEvent);
        }

        protected virtual void UnsubscribeFromEvents()
        {
            EventAggregator.GetEvent<GlobalSettingsChangedEvent>().Unsubscribe(OnGlobalSettingsChanged);
            EventAggregator.GetEvent<ServerSettingsChangedEvent>().Unsubscribe(OnServerSettingsChangedEvent);
        }

        /// <summary>
        /// Runs whenever GridState changes and hides the News and ShowInfo columns the server does
        /// not allow, so a newly applied state can't show them.
        /// </summary>
        protected override void OnGridStateChanged()
        {
            if(GridState == null) return;
            if(!IsNewsColumnVisible)
                GridState.HideColumn(NewsColumnName);
            if (!IsMarketInfoColumnVisible)
                GridState.HideColumn(MarketInfoColumnName);
        }
    }
}
