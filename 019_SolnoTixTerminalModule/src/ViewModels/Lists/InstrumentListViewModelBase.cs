/*
 * Base view model for a grid of instrument rows that can also be shown as tiles. It holds the
 * instrument collection, the current selection, busy, enabled and delete flags, and a fixed 700 by
 * 500 size, and it saves and restores the tiles flag through the watchlist state. Aggregator
 * events drive refreshes. Localization and global settings changes refresh each row, server
 * settings changes refresh rows and toggle the News and ShowInfo columns, and local time events
 * re-check sorting. Handlers run only after SubscribeToEvents and are removed by OnClose, while
 * subclasses decide through the GetNeedSort hook whether the grid order has gone stale.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SolnoTix.Controls;
using SolnoTix.Controls.Commands;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.UI.Business;
using IxneDor.Business.ViewModels;
using IxneDor.Collections;
using IxneDor.Helpers;
using GALVENO.UI.Business;
using SolnoTix.UI.ViewModels;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.Views.Dialogs;
using JetBrains.Annotations;
using Microsoft.Practices.Prism.Events;
using IxneDor;
using IxneDor.Business.Events;
using GALVENO.Services.Time;
using SolnoTix.Services;
using SolnoTix.Services.Events;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Settings;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using SolnoTix.TerminalModule.Business.Instruments;

namespace SolnoTix.TerminalModule.ViewModels.Lists
{
    /// <summary>
    /// TState holds persisted settings and must have a parameterless constructor; TView is the row
    /// type read back from each grid row's DataContext when order is checked.
    /// </summary>
    public abstract class InstrumentListViewModelBase<TState, TView> : StatefulGridViewModel<TState>, IInstrumentListViewModelBase 
        where TState : WatchlistState, new()
        where TView : class, IInstrumentViewModel
    {
        private const double DefaultWidth = 700;
        private const double DefaultHeight = 500;
        /// <summary>
        /// Starts empty rather than null, so handlers that iterate Instruments work before a
        /// subclass fills it.
        /// </summary>
        private ViewModelObservableCollection<TView> _instruments = new ViewModelObservableCollection<TView>();

        /// <summary>
        /// Property names are resolved once from lambdas and passed to Set for change notification.
        /// </summary>
        private static readonly string IsTilesVisiblePropertyName =PropertyName.For<InstrumentListViewModelBase<TState,TView>>(p =>p.IsTilesVisible);
        private static readonly string InstrumentsPropertyName = PropertyName.For<InstrumentListViewModelBase<TState, TView>>(p => p.Instruments);
        private static readonly string IsEnabledPropertyName = PropertyName.For<InstrumentListViewModelBase<TState, TView>>(p => p.IsEnabled);
        private static readonly string CanDeleteItemsPropertyName = PropertyName.For<InstrumentListViewModelBase<TState, TView>>(p => p.CanDeleteItems);
        private static readonly string CurrentInstrumentPropertyName = PropertyName.For<InstrumentListViewModelBase<TState, TView>>(p => p.CurrentInstrument);
        private static readonly string IsBuysPropertyName = PropertyName.For<InstrumentListViewModelBase<TState, TView>>(p => p.IsBusy);

        /// <summary>
        /// These must match the grid column names stored in GridState; they are used both when the
        /// state changes and when server settings change.
        /// </summary>
        private const string NewsColumnName = "News";
        private const string MarketInfoColumnName = "ShowInfo";
        private readonly IViewCommands _viewCommands;

        /// <summary>
        /// Default nullable comparer, which orders null before any value, e.g. Compare(null, 0m) is
        /// negative.
        /// </summary>
        private readonly IComparer<decimal?> _nullableDecimalComparer;

        protected InstrumentListViewModelBase(IMarketsService marketsService,
                                              IPropertyRegistry propertyRegistry,
                                              IInteractionService interactionService,
                                              ILocalizationRegistry localizationRegistry,
                                              ISessionManager sessionManager,
                                              IEventAggregator eventAggregator,
                                              IInstrumentCommands instrumentCommands,
                                              [NotNull] IViewCommands viewCommands) : base(localizationRegistry, eventAggregator)
        {
            // Only these five dependencies are checked; instrumentCommands is stored unchecked but
            // is dereferenced by CanOpenNews, AddAlertCommand and the server settings handler.
            if (marketsService == null)
                throw new ArgumentNullException("marketsService");
            if (propertyRegistry == null)
                throw new ArgumentNullException("propertyRegistry");
            if (interactionService == null)
                throw new ArgumentNullException("interactionService");
            if (sessionManager == null)
                throw new ArgumentNullException("sessionManager");
            if (viewCommands == null)
                throw new ArgumentNullException(nameof(viewCommands));

            MarketsService = marketsService;
            PropertyRegistry = propertyRegistry;
            InteractionService = interactionService;
            SessionManager = sessionManager;

            InstrumentCommands = instrumentCommands;
            _viewCommands = viewCommands;

            NewWatchlistCommand = new DelegateCommandEx(NewWatchListExecuted);

            ShowAsTilesCommand = new DelegateCommandEx(() => { IsTilesVisible = true; });

            ShowAsListCommand = new DelegateCommandEx(() => { IsTilesVisible = false; });

            // Reflects the session status at construction only; nothing in this class updates it
            // later.
            IsEnabled = SessionManager.Status == SessionStatus.Opened;

            CanDeleteItems = true;

            // Empty by default, so no sort descriptor matches and CheckSorting never resorts until
            // a subclass supplies paths.
            SortablePathes = new string[] {};
            _nullableDecimalComparer = Comparer<decimal?>.Default;
        }

        private void OnLocalTimeChangedEvent(DateTime obj)
        {
            // Each local time event re-checks whether the displayed order still holds.
            CheckSorting();
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            Instruments.ForEach(i => i.Refresh());
        }
        public bool CanOpenNews
        {
            get { return InstrumentCommands.CanOpenNews; }
        }

        private void NewWatchListExecuted()
        {
            // The dialog is pre-filled with every current instrument as name and MarketId, passing
            // true for each.
            CheckableItemModel<int>[] instruments =
                Instruments.Select(item => new CheckableItemModel<int>(item.Name, item.MarketId, true)).ToArray();
            InteractionService.ShowDialog<CreateWatchlistView, CreateWatchlistViewModel>(
                model => model.Instruments = instruments);
        }
        private void OnGlobalSettingsChanged(EventArgs obj)
        {
            foreach (var instrument in Instruments)
            {
                // Default trade amounts are looked up per instrument's own market and applied
                // after the row refresh.
                var defaultAmounts = PropertyRegistry.GetDefaultTradeAmounts(instrument.Market);
                instrument.Refresh();
                instrument.SetDefaultAmounts(defaultAmounts);
            }
        }


        private void OnServerSettingsChangedEvent(IServerSettings obj)
        {
            Instruments.ForEach(i => i.OnServerSettingsChanged());
            // Commands re-query CanExecute after the server settings change.
            InstrumentCommands.ShowInfoCommand.RaiseCanExecuteChanged();
            InstrumentCommands.OpenNewsCommand.RaiseCanExecuteChanged();

            // Column changes need both a live view and settings; the view's layout is saved first
            // so that user changes survive the edit.
            if (GridView == null || obj == null)
                return;

            GridView.SaveGridState();
            var state = GridState;
            if (state == null)
                return;
            // GridState is cleared before the edited object is assigned back, so the final
            // assignment differs from the current value.
            GridState = null;
            SetColumnVisibility(state, NewsColumnName, obj.AllowNewsPanel);
            SetColumnVisibility(state, MarketInfoColumnName, obj.IsMarketInfoVisible);
            GridState = state;
        }

        /// <summary>
        /// Hiding only sets the hidden flag, while showing clears it and also marks the column
        /// visible. For example, AllowNewsPanel false gives SetIsHiddenColumn("News", true) and
        /// leaves the visibility entry as it was.
        /// </summary>
        private static void SetColumnVisibility(GridState state, string columnName, bool isVisible)
        {
            state.SetIsHiddenColumn(columnName, !isVisible);
            if (isVisible)
                state.SetColumnVisibility(columnName, true);
        }

        protected virtual void OnIsBusyChanged()
        {            
        }

        public IInstrumentListView GridView
        {
            get;
            set;
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { Set(ref _isBusy, value, OnIsBusyChanged, IsBuysPropertyName); }
        }
        bool _isBusy;

        public TView CurrentInstrument
        {
            get { return _currentInstrument; }
            set { Set(ref _currentInstrument, value, OnCurrentInstrumentChanged, CurrentInstrumentPropertyName); }
        }
        TView _currentInstrument;

        public bool CanDeleteItems
        {
            get { return _canDeleteItems; }
            set { Set(ref _canDeleteItems, value, CanDeleteItemsPropertyName); }
        }
        bool _canDeleteItems;

        public bool IsTilesVisible
        {
            get { return _isTilesVisible; }
            set { Set(ref _isTilesVisible, value, IsTilesVisiblePropertyName); }
        }
        bool _isTilesVisible;

        public ViewModelObservableCollection<TView> Instruments
        {
            get { return _instruments; }
            protected set { Set(ref _instruments, value, InstrumentsPropertyName); }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(ref _isEnabled, value, IsEnabledPropertyName); }
        }
        bool _isEnabled;

        public IDelegateCommand<InstrumentViewModel> AddAlertCommand => InstrumentCommands.AddAlertCommand;

        public IDelegateCommand OpenSearchForMarketCommand => _viewCommands.OpenSearchForMarketCommand;

        public IDelegateCommand NewWatchlistCommand
        {
            get;
            private set;
        }


        public IDelegateCommand ShowAsTilesCommand
        {
            get;
            private set;
        }


        public IDelegateCommand ShowAsListCommand
        {
            get;
            private set;
        }

        public bool IsNewsColumnVisisble
        {
            // False while no server settings are loaded, so OnGridStateChanged hides the News
            // column before a connection is made.
            get { return SessionManager.ServerSettings != null && SessionManager.ServerSettings.AllowNewsPanel; }
        }

        public bool IsMarketInfoColumnVisisble
        {
            get { return SessionManager.ServerSettings != null && SessionManager.ServerSettings.IsMarketInfoVisible; }
        }

        public IInstrumentCommands InstrumentCommands { get; private set; }

        protected IPropertyRegistry PropertyRegistry { get; private set; }

        protected IMarketsService MarketsService
        {
            get;
            private set;
        }

        protected IInteractionService InteractionService
        {
            get;
            private set;
        }

        protected ISessionManager SessionManager
        {
            get;
            private set;
        }
        public override double Width
        {
            get { return DefaultWidth; }
        }

        public override double Height
        {
            get { return DefaultHeight; }
        }

        public override void OnClose()
        {
            // Once closed, rows are gone, CheckSorting returns early because GridView is null, and
            // no event handlers run.
            base.OnClose();
            Instruments.Clear();
            GridView = null;
            UnsubscribeToEvents();
        }

        protected virtual void SubscribeToEvents()
        {
            // Time and global settings handlers are marshalled to the UI thread; the server
            // settings handler uses the default thread option.
            EventAggregator.GetEvent<LocalTimeChangedEvent>().Subscribe(OnLocalTimeChangedEvent, ThreadOption.UIThread);
                
            EventAggregator.GetEvent<GlobalSettingsChangedEvent>().Subscribe(OnGlobalSettingsChanged, ThreadOption.UIThread);
            EventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerSettingsChangedEvent);
        }

        protected virtual void UnsubscribeToEvents()
        {
            EventAggregator.GetEvent<GlobalSettingsChangedEvent>().Unsubscribe(OnGlobalSettingsChanged);

            EventAggregator.GetEvent<ServerSettingsChangedEvent>().Unsubscribe(OnServerSettingsChangedEvent);
            EventAggregator.GetEvent<LocalTimeChangedEvent>().Unsubscribe(OnLocalTimeChangedEvent);
        }

        protected virtual void OnCurrentInstrumentChanged()
        {}

        /// <summary>
        /// Sort member paths for which order checks apply; the getter is private, so subclasses can
        /// only assign them.
        /// </summary>
        protected string[] SortablePathes { private get; set; }

        protected void CheckSorting()
        {
            // Asks the grid to resort only when GetNeedSort finds the current rows out of order.
            if (GetNeedSort())
                GridView.ResortGrid();
        }

        private bool GetNeedSort()
        {
            // No check while a row is being edited, so a resort never happens mid-edit.
            if (GridView == null || GridView.HasRowInEditMode)
                return false;
            // Takes the first descriptor whose path is sortable. A plain SortDescriptor match
            // fails the cast and gives no resort, as does a hidden column.
            var column = GridView.SortDescriptors.FirstOrDefault(e => SortablePathes.Contains(GetSortPath(e))) as ColumnSortDescriptor;
            if (column == null || !column.Column.IsVisible)
                return false;
            // Delegates to the virtual hook with the column's path and direction.
            return GetNeedSort(GetSortPath(column), column.SortDirection);            
        }

        protected virtual bool GetNeedSort(string path, ListSortDirection sortDirection)
        {
            // The base class never asks for a resort; subclasses override this, for example by
            // calling the row comparison overload with a getDiff for the path.
            return false;
        }

        private static string GetSortPath(ISortDescriptor sortDescriptor)
        {
            // A SortDescriptor yields its Member, a ColumnSortDescriptor its column's
            // SortMemberPath, and anything else yields null, which never matches SortablePathes.
            var sd = sortDescriptor as SortDescriptor;
            if (sd != null)
                return sd.Member;
            var sd2 = sortDescriptor as ColumnSortDescriptor;
            if (sd2 != null)            
                return sd2.Column.SortMemberPath;            
            return null;
        }

        protected bool GetNeedSort(ListSortDirection sortDirection, Func<TView, TView, int> getDiff, Predicate<TView> rowFilter = null)
        {
            // Rows are reduced to TView view models in display order, with non-TView contexts and
            // rows rejected by rowFilter dropped, so each comparison is between neighbours among
            // the remaining rows.
            var list = GridView.GridRows.Select(e => e.DataContext as TView).Where(e => e != null && (rowFilter == null || rowFilter(e))).ToArray();

            for (var i = 1; i < list.Length; i++)
            {
                var x = list[i-1];
                var y = list[i];
                if (x != null && y != null)
                {
                    var diff = getDiff(x, y);
                    // Only exactly 1 (ascending) or -1 (descending) counts as out of order. For
                    // example, ascending with neighbours 5 then 3 and getDiff comparing them gives
                    // 1, so the method returns true.
                    if ((sortDirection == ListSortDirection.Ascending && diff == 1)
                        || (sortDirection == ListSortDirection.Descending && diff == -1))
                        return true;
                }
            }
            
            return false;
        }

        protected int CompareNullableDecimal(decimal? valueA, decimal? valueB)
        {
            // Wraps the default comparer so subclasses can build getDiff delegates over nullable
            // prices.
            return _nullableDecimalComparer.Compare(valueA, valueB);
        }

        protected override void OnGridStateChanged()
        {
            // After the base applies the state, columns that settings disallow are hidden again,
            // so a saved layout cannot show them.
            base.OnGridStateChanged();
            if (GridState == null)
                return;
            if (!IsNewsColumnVisisble)
                GridState.HideColumn(NewsColumnName);
            if (!IsMarketInfoColumnVisisble)
                GridState.HideColumn(MarketInfoColumnName);
            if (!CanDeleteItems)
                GridState.HideColumn("DeleteButton");
        }

        protected override void OnStateChanged()
        {
            base.OnStateChanged();
            if (SessionManager.Status == SessionStatus.Opened) // we do NOT want apply state on after disconnect
                RestoreStateValues();
        }

        public override TState GetCurrentState(GetStateAction action)
        {
            var state = State;
            // Copies the tiles flag into State before the base builds the snapshot;
            // RestoreStateValues reads it back.
            state.IsTilesVisible = IsTilesVisible;
            return base.GetCurrentState(action);
        }

        protected virtual void RestoreStateValues()
        {
            var state = State;
            IsTilesVisible = state.IsTilesVisible;
        }
    }
}
