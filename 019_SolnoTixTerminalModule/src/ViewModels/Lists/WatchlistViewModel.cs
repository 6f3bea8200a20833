/*
 * Shows one account watchlist in a dockable panel. The view model loads all watchlists from
 * MarketsService, picks the one whose id matches State.WatchlistId (falling back to the first),
 * and turns its items into InstrumentViewModel rows that are subscribed for price updates. If no
 * watchlists exist, the panel closes itself. Renaming goes through NewName and SaveCommand, and
 * deletion through DeleteCommand. A WatchlistCollectionChangedEvent reloads the list and
 * re-selects. Markets dragged onto the grid or reordered inside it are inserted into Instruments,
 * and each drop ends with a call to SaveChanges.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using GALVENO.UI.ViewModels;
using IxneDor;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Enums;
using IxneDor.Helpers;
using GALVENO.UI.Business;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using SolnoTix.Controls.Commands;
using SolnoTix.Controls.GridView;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Markets;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Services;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.ViewModels.Lists.SearchForMarket;
using SolnoTix.TerminalModule.Views.Docking;
using SolnoTix.UI.Business;
using SolnoTix.UI.ViewModels.Properties;
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;
using SolnoTix.TerminalModule.Business.Services.DataObjects;

namespace SolnoTix.TerminalModule.ViewModels.Lists
{
    public sealed partial class WatchlistViewModel : InstrumentListViewModelBase<WatchlistState, InstrumentViewModel>,
        IInstanceCountAware, IDropDestination
    {
        #region Constant

        /// <summary>
        /// Passed to ShowInfoBox by IsWatchlistNameExists when another watchlist already has the
        /// requested name.
        /// </summary>
        internal const string WatchlistAlreadyExistsKey = @"Watchlist_AlreadyExists";

        /// <summary>
        /// Formatted with the selected watchlist's name for the delete confirmation prompt.
        /// </summary>
        private const string ConfirmationKey = "Watchlist_DeleteConfirmation";

        /// <summary>
        /// Caption and message shown instead of deleting when only one watchlist remains.
        /// </summary>
        private const string LastWatchlistHeaderKey = "Watchlist_LastWatchlist_Header";

        private const string LastWatchlistMessageKey = "Watchlist_LastWatchlist_Message";

        /// <summary>
        /// Each sort path below has a matching case in GetNeedSort and is listed in SortablePathes
        /// by the constructor.
        /// </summary>
        public const string BidSearchSortPath = "MarketPrice.Bid";

        public const string OfferSearchSortPath = "MarketPrice.Offer";
        
        public const string SpreadSearchSortPath = "MarketPrice.Spread";

        public const string MarketStatusSearchSortPath = "MarketStatus";

        public const string ChangeSearchSortPath = "MarketPrice.Change";

        public const string ChangePercentageSearchSortPath = "MarketPrice.ChangePercentage";

        public const string TickDateSearchSortPath = "MarketPrice.TickDate";

        public const string LowSearchSortPath = "MarketPrice.Low";

        public const string HighSearchSortPath = "MarketPrice.High";

        public const string DeltaSearchSortPath = "MarketPrice.Delta";

        public const string VolatilitySearchSortPath = "MarketPrice.Volatility";
        #endregion

        #region Static

        /// <summary>
        /// Property names are resolved once from expressions and passed to Set and
        /// OnPropertyChanged for change notification.
        /// </summary>
        private static readonly string SelectedWatchlistPropertyName = PropertyName.For<WatchlistViewModel>(p => p.SelectedWatchlist);

        private static readonly string NewNamePropertyName = PropertyName.For<WatchlistViewModel>(p => p.NewName);

        public static readonly string PanelTitlePropertyName = PropertyName.For<WatchlistViewModel>(p => p.PanelTitle);

        #endregion

        #region Fields

        /// <summary>
        /// Name of the selected watchlist at the moment it was selected; CanSaveExecute compares
        /// NewName with it so Save stays disabled until the name is actually edited.
        /// </summary>
        private string _initialDisplayName;

        private readonly ITerminalDockingService _dockingService;

        private readonly IInstrumentService _instrumentService;

        private string _newName;

        /// <summary>
        /// Written through the SelectedWatchlist setter so that OnSelectedWatchlistUpdated runs on
        /// each change.
        /// </summary>
        private ItemModel<ApiClientAccountWatchlistDTO> _selectedWatchlist;

        #endregion

        #region Properties

        public IDelegateCommand<InstrumentViewModel> DeleteItemCommand { get; private set; }

        public IDelegateCommand DeleteCommand { get; private set; }

        public IDelegateCommand SaveCommand { get; private set; }

        public override string GridId
        {
            // Combines a fixed prefix with Key, so a Key of "3" gives the grid id "WatchList3".
            get { return "WatchList" + Key; }
        }

        public string NewName
        {
            get { return _newName; }
            set 
            {
                Set(ref _newName, value, NewNamePropertyName);
                // Every edit re-evaluates CanSaveExecute so the Save button tracks the typed name.
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        public string PanelTitle
        {
            // Localized title plus the selected name, e.g. "Watchlist: Tech" if the localized
            // title is "Watchlist"; with no selection it ends in ": " and nothing after it.
            get { return GetString("Watchlist_Title") + ": " + (_selectedWatchlist == null ? string.Empty : _selectedWatchlist.Name); }
        }

        public ObservableCollectionEx<ItemModel<ApiClientAccountWatchlistDTO>> Watchlists { get; private set; }

        public ItemModel<ApiClientAccountWatchlistDTO> SelectedWatchlist
        {
            get { return _selectedWatchlist; }
            set 
            {
                // Notifies both SelectedWatchlist and PanelTitle, because the title embeds the
                // selected name, and passes the previous and new values to
                // OnSelectedWatchlistUpdated.
                Set(ref _selectedWatchlist, value, OnSelectedWatchlistUpdated, SelectedWatchlistPropertyName, PanelTitlePropertyName);
            }
        }

        public override ICommonGridPropertyViewModel PropertyModel
        {
            get { return PropertyRegistry.Properties.Watchlist; }
        }

        public WatchlistViewModel(
            IMarketsService marketsService,
            IPropertyRegistry propertyRegistry,
            ITerminalDockingService dockingService,
            IInteractionService interactionService,
            ILocalizationRegistry localizationRegistry,
            ISessionManager sessionManager,
            IEventAggregator eventAggregator,
            IInstrumentCommands instrumentCommands,
            IInstrumentService instrumentService,
            IViewCommands viewCommands)
            : base(marketsService, propertyRegistry, interactionService, localizationRegistry, sessionManager, eventAggregator, instrumentCommands, viewCommands)
        {
            Watchlists = new ObservableCollectionEx<ItemModel<ApiClientAccountWatchlistDTO>>();

            _dockingService = dockingService;
            _instrumentService = instrumentService;

            // The commands must exist before SetSelectedWatchList runs below, because the
            // selection callback and the NewName setter call RaiseCanExecuteChanged on them.
            SaveCommand = new DelegateCommandEx(SaveExecuted, CanSaveExecute);
            DeleteCommand = new DelegateCommandEx(DeleteExecuted, () => SelectedWatchlist != null && !IsBusy);
            DeleteItemCommand = new DelegateCommandEx<InstrumentViewModel>(DeleteItemExecuted);

            // Instruments is assigned before the first selection, which reloads its contents;
            // handing it SaveChanges persists reorders made by dragging inside the grid.
            Instruments = new DraggableCollection(SaveChanges);

            // Fill then select; with an empty list SetSelectedWatchList closes the panel instead
            // of selecting.
            Watchlists.Fill(GetWatchlists());
            SetSelectedWatchList();

            SubscribeToEvents();
            
            // Columns whose paths appear here are eligible for the path-based sorting in
            // GetNeedSort.
            SortablePathes = new []
                                 {
                                     BidSearchSortPath,
                                     MarketStatusSearchSortPath,
                                     OfferSearchSortPath,
                                     SpreadSearchSortPath,
                                     ChangeSearchSortPath,
                                     ChangePercentageSearchSortPath,
                                     TickDateSearchSortPath,
                                     LowSearchSortPath,
                                     HighSearchSortPath,
                                     DeltaSearchSortPath,
                                     VolatilitySearchSortPath
                                 };
        }

        /// <summary>
        /// Maps a column path to a comparer for the base GetNeedSort overload. Nullable decimals go
        /// through CompareNullableDecimal, the status is compared by its name ordinally, and any
        /// unknown path returns false.
        /// </summary>
        protected override bool GetNeedSort(string path, ListSortDirection sortDirection)
        {
            switch (path)
            {
                case BidSearchSortPath:
                    return GetNeedSort(sortDirection, (f, s) => f.MarketPrice.Bid.CompareTo(s.MarketPrice.Bid));
                case OfferSearchSortPath:
                    return GetNeedSort(sortDirection, (f, s) => f.MarketPrice.Offer.CompareTo(s.MarketPrice.Offer));
                case MarketStatusSearchSortPath:
                    return GetNeedSort(sortDirection, (f, s) => string.Compare(f.MarketStatusName, s.MarketStatusName, StringComparison.Ordinal));
                case SpreadSearchSortPath:
                    return GetNeedSort(sortDirection, (f, s) => f.MarketPrice.Spread.CompareTo(s.MarketPrice.Spread));
                case ChangeSearchSortPath:
                    return GetNeedSort(sortDirection, (f, s) => CompareNullableDecimal(f.MarketPrice.Change, s.MarketPrice.Change));
                case ChangePercentageSearchSortPath:
                    return GetNeedSort(sortDirection, (f, s) => CompareNullableDecimal(f.MarketPrice.ChangePercentage, s.MarketPrice.ChangePercentage));
                case TickDateSearchSortPath:
                    return GetNeedSort(sortDirection, (f, s) => f.MarketPrice.TickDate.CompareTo(s.MarketPrice.TickDate));
                case LowSearchSortPath:
                    return GetNeedSort(sortDirection, (f, s) => f.MarketPrice.Low.CompareTo(s.MarketPrice.Low));
                case HighSearchSortPath:
                    return GetNeedSort(sortDirection, (f, s) => f.MarketPrice.High.CompareTo(s.MarketPrice.High));
                case DeltaSearchSortPath:
                    return GetNeedSort(sortDirection, (f, s) => CompareNullableDecimal(f.MarketPrice.Delta, s.MarketPrice.Delta));
                case VolatilitySearchSortPath:
                    return GetNeedSort(sortDirection, (f, s) => CompareNullableDecimal(f.MarketPrice.Volatility, s.MarketPrice.Volatility));
                default:
                    return false;
            }
        }

        #endregion

        #region Actions

        private void DeleteExecuted()
        {
            // Deleting the last watchlist is refused with an explanatory message box, so the panel
            // always has a watchlist to show.
            if (Watchlists.Count == 1)
            {
                var message = GetString(LastWatchlistMessageKey);

                InteractionService.ShowMessageBox(
                    message,
                    icon: MessageBoxImage.Exclamation,
                    button: MessageBoxButton.OK,
                    caption: GetString(LastWatchlistHeaderKey), showCopyAction: true);
                return;
            }

            var result = InteractionService.ShowConfirmationBoxForText(GetString(ConfirmationKey, SelectedWatchlist.Name));
            if (result)
            {
                // IsBusy disables DeleteCommand through OnIsBusyChanged until the service reports
                // a result or an error, which prevents a second delete request in the meantime.
                IsBusy = true;
                
                MarketsService.Delete(
                    SelectedWatchlist.Value.WatchlistId,
                    result: () => IsBusy = false,
                    error: p =>
                    {
                        IsBusy = false;
                        OnError(p);
                    });
            }
        }

        /// <summary>
        /// Saving needs a selection and a non-blank name that differs from the initial one, e.g.
        /// initial "Tech": "Tech" gives false, "Tech2" gives true, "   " gives false.
        /// </summary>
        private bool CanSaveExecute()
        {
            return SelectedWatchlist != null && NewName != _initialDisplayName && !string.IsNullOrWhiteSpace(NewName);
        }

        protected override void RestoreStateValues()
        {
            // The base class restores State first; re-selecting afterwards makes the restored
            // WatchlistId choose the shown watchlist.
            base.RestoreStateValues();
            SetSelectedWatchList();
        }

        protected override void OnError(SolnoTix.Services.DataObjects.ErrorDTO obj)
        {
            // After the base error handling, the panel is closed so it does not stay on a failed
            // watchlist.
            base.OnError(obj);
            _dockingService.CloseViewByModel(this);
        }

        #endregion

        #region Overrides

        public override void OnClose()
        {
            // Unsubscribes the current markets from price updates before the base class finishes
            // closing.
            ClearItems();
            base.OnClose();
        }


        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();

            // ThreadOption.UIThread runs the handler on the UI thread, because it rewrites
            // collections bound to the view.
            EventAggregator.GetEvent<WatchlistCollectionChangedEvent>().Subscribe(OnWatchlistCollectionChanged, ThreadOption.UIThread);
        }

        protected override void UnsubscribeToEvents()
        {
            base.UnsubscribeToEvents();

            EventAggregator.GetEvent<WatchlistCollectionChangedEvent>().Unsubscribe(OnWatchlistCollectionChanged);
        }

        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();

            // DeleteCommand's predicate reads IsBusy, so its enabled state must be refreshed
            // whenever the busy flag changes.
            DeleteCommand.RaiseCanExecuteChanged();
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            // PanelTitle contains localized text, so a language change must refresh it.
            OnPropertyChanged(PanelTitlePropertyName);
        }

        public override Binding GetTitleBinding()
        {
            return CreateBinding(PanelTitlePropertyName);
        }

        protected override void SetDefaultGridState(SolnoTix.Controls.GridState state, GALVENO.UI.GridView.IGridView grid)
        {
            base.SetDefaultGridState(state, grid);

            // These three columns start hidden in the default layout; the base class sets up
            // everything else.
            state["Volatility"].IsVisible = false;
            state["Delta"].IsVisible = false;
            state["ChangePercentage"].IsVisible = false;
        }
        #endregion

        #region IInstanceCountAware

        /// <summary>
        /// Reports a match only for Watchlist panels whose state carries the same WatchlistId as
        /// this one; any other panel type or state type gives false.
        /// </summary>
        bool IInstanceCountAware.IsAlreadyDisplayed(PanelInfo info)
        {
            if (info.Type != TerminalViews.Watchlist)
            {
                return false;
            }

            var watchList = info.State as WatchlistState;
            if (watchList == null)
            {
                return false;
            }

            return watchList.WatchlistId == State.WatchlistId;
        }

        #endregion

        #region Private

        private void OnSelectedWatchlistUpdated(ItemModel<ApiClientAccountWatchlistDTO> prev, ItemModel<ApiClientAccountWatchlistDTO> next)
        {
            // Reloads the grid contents for the new selection before the names and state are
            // synced.
            ReloadWatchlistInformation();

            if (_selectedWatchlist == null) //No results
            {
                // Both names are set to the same value so CanSaveExecute stays false until the
                // user edits NewName.
                _initialDisplayName = NewName = string.Empty;
            }
            else
            {
                // Keeps the persisted state pointing at the selected watchlist so it can be
                // restored later.
                State.WatchlistId = _selectedWatchlist.Value.WatchlistId;
                _initialDisplayName = NewName = _selectedWatchlist.Name;
            }

            DeleteCommand.RaiseCanExecuteChanged();
            SaveCommand.RaiseCanExecuteChanged();
        }
        
        /// <summary>
        /// Raised when watchlists change elsewhere. The handler refreshes the add-to-watchlist
        /// command, refills the list and re-selects; if the shown watchlist is gone, selection
        /// falls back to the first one, or the panel closes if none remain.
        /// </summary>
        private void OnWatchlistCollectionChanged(EventArgs obj)
        {
            InstrumentCommands.OpenWatchlistsToAddCommand.RaiseCanExecuteChanged();

            Watchlists.Fill(GetWatchlists());
            SetSelectedWatchList();
        }

        private void SetSelectedWatchList()
        {
            // With no watchlists the panel closes and returns early, so the fallback below never
            // dereferences a null first item.
            if (!Watchlists.IsNotEmpty())
            {
                _dockingService.CloseViewByModel(this);
                return;
            }

            // Example: State.WatchlistId 7 with watchlists of ids [3, 5] finds no match, so the
            // first watchlist (id 3) is selected and 3 is written back into State.
            SelectedWatchlist = Watchlists.FirstOrDefault(p => p.Value.WatchlistId == State.WatchlistId);
            if (SelectedWatchlist == null)
            {
                SelectedWatchlist = Watchlists.FirstOrDefault();
                State.WatchlistId = SelectedWatchlist.Value.WatchlistId;
            }
        }

        private bool IsWatchlistNameExists(string name)
        {
            // Compares descriptions with ==, so the match is exact and case-sensitive, and it is
            // checked against a fresh list from MarketsService.
            bool exists = MarketsService.GetWatchLists().Any(o => o.WatchlistDescription == name);
            if (exists)
            {
                InteractionService.ShowInfoBox(WatchlistAlreadyExistsKey);
            }

            return exists;
        }

        private void ClearItems()
        {
            // Only a non-empty list is unsubscribed and cleared; ResetDirty then drops any pending
            // change flag so clearing is not treated as an edit.
            if (Instruments.IsNotEmpty())
            {
                int[] instrumentIds = Instruments.Select(e => e.MarketId).ToArray();
                MarketsService.UnSubscribe(instrumentIds, this);

                Instruments.Clear();
                Instruments.ResetDirty();
            }
        }

        /// <summary>
        /// Builds the rows in DisplayOrder, e.g. items with orders 2 and 1 put the market with
        /// order 1 first. Items whose market MarketsService cannot resolve are skipped. The
        /// remaining market ids are subscribed for updates before Init replaces the collection.
        /// </summary>
        private void UpdateMarketLists()
        {
            var rows = SelectedWatchlist.Value.Items;
            IList<InstrumentViewModel> viewModels = rows
                .OrderBy(e => e.DisplayOrder)
                .Select(e => MarketsService.GetMarket(e.MarketId))
                .Where(e => e != null)
                .Select(CreateModel)
                .ToArray();

            int[] ids = viewModels.Select(e => e.MarketId).ToArray();
            MarketsService.Subscribe(ids, this);
            Instruments.Init(viewModels);
        }

        private InstrumentViewModel CreateModel(SolnoTix.Services.DataObjects.ApiMarketInformationDTO arg)
        {
            // Row models come from the instrument service rather than being constructed here.
            return _instrumentService.GetModel(arg);
        }

        private IEnumerable<ItemModel<ApiClientAccountWatchlistDTO>> GetWatchlists()
        {
            // Ordered by DisplayOrder; each item's display text is its WatchlistDescription, which
            // PanelTitle later shows as the name.
            return MarketsService.GetWatchLists()
                .OrderBy(item => item.DisplayOrder)
                .Select(item => new ItemModel<ApiClientAccountWatchlistDTO>(item.WatchlistDescription, item));
        }

        #endregion

        #region IDropDestination

        bool IDropDestination.CanDrop(DropIndicationDetails details)
        {
            // Only DataRow items can be dropped, and only when their market is not already in the
            // list, so a watchlist never holds the same market twice.
            if (details == null)
            {
                return false;
            }

            var data = details.CurrentDraggedItem as DataRow;
            if (data == null)
            {
                return false;
            }

            return Instruments.All(e => e.MarketId != data.MarketId);
        }

        void IDropDestination.Drop(DropIndicationDetails details)
        {
            // Inserts the dragged market at the drop position and persists immediately through
            // SaveChanges.
            var data = details.CurrentDraggedItem as DataRow;
            if (data == null)
            {
                return;
            }

            Instruments.Insert(details.DropIndex, CreateModel(data.Data.Market));
            SaveChanges();
        }

        #endregion

        #region Inner classes

        /// <summary>
        /// Handles drops inside the grid: an instrument already in the collection is moved to the
        /// target index, any other instrument is inserted there, and in both cases the save action
        /// runs afterwards.
        /// </summary>
        public class DraggableCollection : ViewModelObservableCollection<InstrumentViewModel>, IDraggableCollection
        {
            private readonly Action _saveAction;

            public DraggableCollection(Action saveAction)
            {
                _saveAction = saveAction;
            }

            public void Drop(object item, int index)
            {
                var instrument = (InstrumentViewModel) item;
                if (Contains(instrument))
                {
                    MoveItem(IndexOf(instrument), index);
                }
                else
                {
                    Insert(index, instrument);
                }

                _saveAction.Invoke();
            }
        }

        #endregion
    }
}
