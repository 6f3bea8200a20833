/*
 * Drives a watchlist panel. It loads all watchlists from the watchlist service into a picker, with
 * system lists first, then a separator, then user lists. It selects the list whose id matches
 * WatchlistId and loads that list's markets asynchronously into grid rows. Rename, delete and
 * remove-item are disabled for system lists. Drops and reorders write the full item order back
 * through SaveChanges. WatchlistId and IsTilesVisible are saved as panel state and restored, and
 * the panel closes itself when it has no watchlist to show.
 */
using System;
using GALVENO.Services.Time;
using SolnoTix.Algo;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using IxneDor.Tasks;
using GALVENO.Services;
using SolnoTix.Enums;
using GALVENO.UI.Business;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.GridView;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Controls;
using SolnoTix.Controls.GridView;
using SolnoTix.Services.Analytics;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Server.Clients;
using SolnoTix.TerminalModule.Business.Analytics;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.Views.Docking;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.TerminalModule.ViewModels.Lists.Markets.SearchForMarket;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Markets.Watchlists
{
	public sealed class WatchlistViewModel : InstrumentListViewModelBase<InstrumentDataRow>, IInstanceCountAware, IDropDestination, IStatefulAware, ITitledViewModel
    {
        internal const string WatchlistAlreadyExistsKey = "Watchlist_AlreadyExists";
        private const string ConfirmationKey = "Watchlist_DeleteConfirmation";
	    private const string LastWatchlistHeaderKey = "Watchlist_LastWatchlist_Header";
	    private const string LastWatchlistMessageKey = "Watchlist_LastWatchlist_Message";

        /// <summary>
        /// Holds the name captured when a watchlist finishes loading. Rename is enabled only while
        /// NewName differs from it.
        /// </summary>
        private string _initialDisplayName;
        /// <summary>
        /// Set when SetSelectedWatchlist finds nothing to show, so OnLoaded closes the view again
        /// once it loads, for example when the flag was raised during construction or state
        /// restore.
        /// </summary>
        private bool _closeView;
        private readonly IWorkspaceService _workspaceService;
        private readonly IBrandedApplication _application;
        private readonly ITerminalDockingService _dockingService;
        private readonly IInstrumentService _instrumentService;
        private readonly IWatchlistService _watchlistService;
        private readonly IWatchlistFactory _watchlistFactory;
        private readonly IPropertyRegistry _propertyRegistry;

        public IAsyncCommand<InstrumentViewModel> DeleteItemCommand { get; }
        public IAsyncCommand DeleteCommand { get; }
        public IAsyncCommand RenameCommand { get; }

        public override string GridId
        {
            // Key comes from SetViewInfo, so panels with different view ids get different grid
            // ids.
            get { return "WatchList" + Key; }
        }

        public override ICommonGridPropertyViewModel PropertyModel
        {
            get { return _propertyRegistry.Properties.Watchlist; }
        }

        private string _newName;
        public string NewName
        {
            get { return _newName;}
            set
            {
                // CanRenameExecute depends on NewName, so the rename command is re-evaluated on
                // every edit.
                Set(ref _newName, value);
                RenameCommand.RaiseCanExecuteChanged();
            }
        }

        public string Title 
        { 
            get { return GetString("Watchlist_Title") + ": " + _selectedWatchlist?.Name; }
        }

        public string PanelTitle { get { return Title; } }
        public ObservableCollectionEx<object> Watchlists { get; } = new ObservableCollectionEx<object>();

        private ItemModel<Watchlist> _selectedWatchlist;
        public ItemModel<Watchlist> SelectedWatchlist 
        { 
            get { return _selectedWatchlist; }
            set
            {
                // A null assignment is ignored, so once a watchlist is selected SelectedWatchlist
                // never returns to null.
                if (value == null) return;
                var previous = _selectedWatchlist;
                // The change is raised for both SelectedWatchlist and Title, and the rows are
                // reloaded only when the value actually changed.
                if (Set(ref _selectedWatchlist, value, "SelectedWatchlist", "Title")) OnSelectedWatchlistUpdated(previous, value);
            }
        }

        public int? WatchlistId { get; set; }
	    /// <summary>
	    /// This is true when nothing is selected and false only for a system watchlist.
	    /// </summary>
	    public bool CanEdit { get { return !(_selectedWatchlist?.Value.IsSystem ?? false); } }

        public WatchlistViewModel(IMarketsService marketsService,
            IPropertyRegistry propertyRegistry,
            ITerminalDockingService dockingService, 
            IInteractionService interactionService, 
            ILocalizationRegistry localizationRegistry,  
            ISession session, 
            IEventAggregator eventAggregator,
            IInstrumentCommands instrumentCommands,
            IInstrumentService instrumentService,
            IViewCommands viewCommands, 
            IWatchlistService watchlistService,
            IWatchlistFactory watchlistFactory,
            IWorkspaceService workspaceService,
            IBrandedApplication application)
            : base(marketsService, propertyRegistry, interactionService, localizationRegistry, session, eventAggregator, instrumentCommands, viewCommands)
	    {
		    _dockingService = dockingService;
		    _instrumentService = instrumentService;
		    _watchlistService = watchlistService;
		    _watchlistFactory = watchlistFactory;
		    _workspaceService = workspaceService;
		    _application = application;
            _propertyRegistry = propertyRegistry;

            RenameCommand = new AsyncCommand(RenameExecuted, CanRenameExecute);
            DeleteCommand = new AsyncCommand(DeleteExecuted, CanDeleteExecute);
            DeleteItemCommand = new AsyncCommand<InstrumentViewModel>(DeleteItemExecuted, CanDeleteItemCommand)
                .WithAnalytics(typeof(RemoveFromWatchlistAnalytics));
		    // SaveChanges is handed to the collection as its callback, so changes it reports are
		    // written back to the service.
		    Items = AddChild(new DraggableCollection(SaveChanges));

		    // The watchlists are filled and selected before the events are subscribed, and the
		    // selection starts the asynchronous market load.
		    FillWatchLists();
		    SubscribeToEvents();
        }

        private bool CanDeleteExecute()
        {
            return SelectedWatchlist != null && !SelectedWatchlist.Value.IsSystem;
        }

	    private Task DeleteExecuted()
	    {
            // Watchlists also counts the separator, so this refuses deletion only when the picker
            // holds a single entry.
            if(Watchlists.Count == 1)
            {
                InteractionService.ShowMessageBox(GetString(LastWatchlistMessageKey), MessageBoxImage.Exclamation, MessageBoxButton.OK, GetString(LastWatchlistHeaderKey));
	            return TaskHelper.CompletedTask;
            }
            
            if (!InteractionService.ShowConfirmationBoxForText(GetString(ConfirmationKey, SelectedWatchlist.Name)))
		    {
			    return TaskHelper.CompletedTask;
		    }

		    return _watchlistService.Delete(SelectedWatchlist.Value.Id);
	    }
        private bool CanRenameExecute()
        {
            return SelectedWatchlist != null && !SelectedWatchlist.Value.IsSystem && NewName != _initialDisplayName &&
                   !string.IsNullOrWhiteSpace(NewName);
        }

	    private Task RenameExecuted()
	    {
		    // The duplicate check shows its own info box and uses exact, case-sensitive name
		    // equality.
		    if(IsWatchlistNameExists(NewName))
		    {
				return TaskHelper.CompletedTask; 
		    }
		    // The catch covers a ValidateException thrown while Rename is called. An exception
		    // carried by the returned task passes to the caller instead.
		    try
		    {
				return _watchlistService.Rename(SelectedWatchlist.Value, NewName);
			}
		    catch(ValidateException ex)
		    {
			    InteractionService.ShowValidation(ex);
			    return TaskHelper.CompletedTask;
		    }
	    }

		private bool IsWatchlistNameExists(string name)
		{
			var watchlistNameExists = Watchlists.OfType<ItemModel<Watchlist>>().Any(o => o.Value.Name == name);
			if (watchlistNameExists)
			{
				InteractionService.ShowInfoBox(WatchlistAlreadyExistsKey);
			}
			return watchlistNameExists;
		}

        private bool CanDeleteItemCommand(InstrumentViewModel instrument)
        {
	        return SelectedWatchlist != null && !SelectedWatchlist.Value.IsSystem;
        }

        private Task DeleteItemExecuted(InstrumentViewModel instrument)
        {
	        // The grid row is removed immediately, before the service call finishes.
	        var row = Items.FirstOrDefault(e => e.MarketId == instrument.MarketId);
	        Items.Remove(row);
	        return _watchlistService.RemoveItem(SelectedWatchlist.Value, instrument.MarketId);
        }

	    public string Key
	    {
		    get;
		    private set;
	    }

        public void RestoreState(object state)
        {
	        // Null or a state of another type leaves the panel unchanged.
	        var concreteState = state as WatchlistState;
            if (concreteState == null)
            {
                return;
            }

	        IsTilesVisible = concreteState.IsTilesVisible;
            WatchlistId = concreteState.WatchlistId;
            // If the restored id no longer matches a watchlist, SetSelectedWatchlist falls back to
            // the first one or closes the view.
            SetSelectedWatchlist();
        }

        public object GetCurrentState(GetStateAction action)
        {
			return new WatchlistState
			{
                IsTilesVisible = IsTilesVisible,
                WatchlistId = WatchlistId
			};
        }

        public void OnLoaded()
        {
            if (!_closeView)
            {
                return;
            }

            _dockingService.CloseView(this);
        }

	    public override void SetViewInfo(ViewType viewType, Guid id)
	    {
		    base.SetViewInfo(viewType, id);
		    // Key is the view type followed by the Guid text, with no separator.
		    Key = String.Format("{0}{1}", viewType, id);
	    }

		protected override void SubscribeToEvents()
		{
			base.SubscribeToEvents();
			// The handler runs on the UI thread, where it refills the bound Watchlists collection
			// and re-evaluates commands.
			EventAggregator.GetEvent<WatchlistCollectionChangedEvent>().Subscribe(OnWatchlistCollectionChanged, ThreadOption.UIThread);
		}

		protected override void UnsubscribeFromEvents()
		{
			base.UnsubscribeFromEvents();
			EventAggregator.GetEvent<WatchlistCollectionChangedEvent>().Unsubscribe(OnWatchlistCollectionChanged);
		}

		protected override void OnLocalizationChangedEvent(EventArgs args)
		{
			base.OnLocalizationChangedEvent(args);
			OnPropertyChanged("Title");
		}

	    protected override void SetDefaultGridState (GridState state, IGridView grid)
	    {
		    base.SetDefaultGridState(state, grid);
		    state["Volatility"].IsVisible = false;
		    state["Delta"].IsVisible = false;
		    // The ChangePercentage column is shown only for a forex brand in the basic layout.
		    state["ChangePercentage"].IsVisible = _application.Configuration.IsForexBrand && _workspaceService.IsBasicLayout();
	    }

		bool IInstanceCountAware.IsAlreadyDisplayed(PanelInfo info)
		{
            if (info.ViewType != TerminalViews.Watchlist)
		    {
			    return false;
		    }
		    var state = info.State as WatchlistState;
		    // A missing or foreign state gives null, which matches only when this panel's
		    // WatchlistId is also null.
		    return (state?.WatchlistId == WatchlistId);
		}

		private async void OnSelectedWatchlistUpdated(ItemModel<Watchlist> previous, ItemModel<Watchlist> next)
		{
			// Old rows are cleared before the await, so the grid stays empty while markets load.
			ClearItems();
			var items = SelectedWatchlist.Value.Items;
			var ids = items.Select(x => x.MarketId).ToArray();

            var markets = await MarketsService.GetMarketsAsync(ids);
			
            if (_selectedWatchlist.Value.Id != next.Value.Id)
            {
                // selected watchlist chnaged, while we were loading markets
                return;
            }

            // Rows follow DisplayOrder, and items whose market was not returned are dropped. For
            // example, ids 5, 7 and 9 with markets found for 5 and 9 give two rows.
            var rows = items
                .OrderBy(e => e.DisplayOrder)
                .Select(e => markets.GetValueOrDefault(e.MarketId))
                .Where(e => e != null)
                .Select(CreateModel)
                .ToArray();

			Items.Init(rows);
			// Storing the id here keeps saved state and IsAlreadyDisplayed in step with the shown
			// list.
			WatchlistId = _selectedWatchlist.Value.Id;
		    // Both values are reset together, so rename stays disabled until the user edits the
		    // name.
		    _initialDisplayName = NewName = _selectedWatchlist.Name;
            DeleteCommand.RaiseCanExecuteChanged();
            RenameCommand.RaiseCanExecuteChanged();
            DeleteItemCommand.RaiseCanExecuteChanged();
            OnPropertyChanged("CanEdit");
        }

	    private void OnWatchlistCollectionChanged(EventArgs obj)
	    {
            // The set of watchlists changed, so the add-to-watchlist command's availability is
            // re-checked.
            InstrumentCommands.OpenWatchlistsToAddCommand.RaiseCanExecuteChanged();
			FillWatchLists();
	    }

		private void FillWatchLists()
		{
			var lists = CreateItems(_watchlistService.GetWatchlists()); 
			Watchlists.Fill(lists);
			SetSelectedWatchlist();
		}

		private static IEnumerable<object> CreateItems(Watchlist[] lists)
		{
			// Each group is ordered by DisplayOrder, and the separator appears only when both
			// groups are non-empty. For example, 2 system and 3 user lists give 6 entries.
			var userItems = CreateModels(lists.Where(e => !e.IsSystem)).ToArray();
			var systemItems = CreateModels(lists.Where(e => e.IsSystem)).ToArray();

			if (!systemItems.Any())
			{
				return userItems;
			}

			if (!userItems.Any())
			{
				return systemItems;
			}

			return systemItems.Concat<object>(new Separator(), userItems);
		}

		private static IEnumerable<ItemModel<Watchlist>> CreateModels(IEnumerable<Watchlist> lists)
		{
			return lists.OrderBy(e => e.DisplayOrder)
                .Select(item => new ItemModel<Watchlist>(item.Name, item));
		}

	    private void SetSelectedWatchlist()
	    {
		    // The view closes when there are no watchlists, or when the id is -3 while
		    // HasAllMarketsWatchlist is false, or -2 while HasCryptoMarketsWatchlist is false.
		    if (Watchlists.IsEmpty() || 
				((_watchlistFactory.HasAllMarketsWatchlist == false && WatchlistId == -3) 
				|| (_watchlistFactory.HasCryptoMarketsWatchlist == false && WatchlistId == -2)))
		    {
			    _closeView = true;
			    _dockingService.CloseView(this);
			    return;
		    }

		    // OfType skips the separator. When no list has the stored id, the first watchlist is
		    // chosen.
		    SelectedWatchlist = Watchlists.OfType<ItemModel<Watchlist>>().FirstOrDefault(p => p.Value.Id == WatchlistId) ?? Watchlists.OfType<ItemModel<Watchlist>>().FirstOrDefault();

		    if (SelectedWatchlist != null)
		    {
			    // Writing the id back makes a fallback selection the stored one.
			    WatchlistId = SelectedWatchlist.Value.Id;
		    }
	    }

        private void SaveChanges()
        {
	        // The selected watchlist is copied, and its items are rebuilt from the current grid
	        // order with DisplayOrder set to the row index. For example, rows A, B and C get 0, 1
	        // and 2.
	        var list = new Watchlist(SelectedWatchlist.Value);
            list.Items = Items.Select((item, index) => new ApiClientAccountWatchlistItemDTO
            {
	            WatchlistId = list.Id,
                DisplayOrder = index,
                MarketId = item.MarketId
            }).ToArray();
            try
            {
                // A failed save is only logged as a warning. The grid keeps its new order.
                _watchlistService.Save(list);
            }
            catch (Exception ex)
            {
                Logger.Warning(ex);
            }
        }

        private InstrumentDataRow CreateModel(ApiMarketInformationDTO arg)
        {
            return new InstrumentDataRow(_instrumentService.GetModel(arg));
        }

		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Windows.DragEventArgs")]
	    bool IDropDestination.CanDrop(DropIndicationDetails details)
	    {
		    // Only SearchForMarketRow items can be dropped here.
		    var data = details?.CurrentDraggedItem as SearchForMarketRow;
			
			if (data == null)
		    {
				return false;
		    }

		    // On a system list the drop is allowed when the add-to-watchlist command can run for
		    // the instrument. Nothing is inserted into this list.
		    if (SelectedWatchlist.Value.IsSystem)
		    {
			    return InstrumentCommands.OpenWatchlistsToAddCommand.CanExecute(data.Data);
		    }

		    // A user list rejects a market it already contains.
		    return Items.All(e => e.MarketId != data.MarketId);
	    }

	    Action IDropDestination.Drop(DropIndicationDetails details)
	    {
		    var row = details.CurrentDraggedItem as SearchForMarketRow;

	    	var instrument = row?.Data;

		    if (instrument == null)
		    {
			    return null;
		    }

		    if (SelectedWatchlist.Value.IsSystem)
		    {
                // The returned delegate runs the add command; this method itself changes nothing.
                return () => InstrumentCommands.OpenWatchlistsToAddCommand.Execute(instrument);
            }
			
		    // The row is inserted at the drop position, and then the whole list is saved.
		    Items.Insert(details.DropIndex, CreateModel(instrument.Market));
		    SaveChanges();
		    return null;
        }

	    bool IDropDestination.CanDropInside(DropIndicationDetails details)
	    {
		    // Reordering inside the grid is allowed only on user lists, and not when an item is
		    // dropped onto itself.
		    return !SelectedWatchlist.Value.IsSystem && 
				!ReferenceEquals(details.CurrentDraggedItem, details.CurrentDraggedOverItem);
	    }
	}
}
