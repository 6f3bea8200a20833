/*
 * Runs a market search panel: the search text, tag and product filters come from a child
 * autocomplete view model and are copied into State, sent to the markets service as one full
 * search, and the results fill a grid of DataRow items. Each row also gets text summaries of its
 * market's pending orders and open positions, built from two dictionaries keyed by market id that
 * are replaced whenever a snapshot event arrives. Only checked rows are subscribed for price
 * updates, and they are unsubscribed before every refill and subscribed again after it. Restored
 * or changed state starts a search at once when CanExecuteSearch allows it, while clearing puts
 * the filters back to their defaults.
 */
namespace SolnoTix.TerminalModule.ViewModels.Lists.SearchForMarket
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;

    using IxneDor;
    using IxneDor.Collections;
    using IxneDor.Core;
    using IxneDor.Helpers;
    using IxneDor.Interfaces;
    using IxneDor.Logging;
    using IxneDor.Monads;
    using GALVENO.Services.Localization;
    using IxneDor.Interfaces.Localization;
    using SolnoTix.Interfaces;
    using GALVENO.UI;
    using GALVENO.UI.Docking;
    using GALVENO.UI.GridView;
    using GALVENO.UI.Interfaces;

    using SolnoTix.Controls;
    using SolnoTix.Controls.Commands;
    using SolnoTix.Controls.GridView;
    using SolnoTix.Services;
    using SolnoTix.Services.DataObjects;
    using SolnoTix.Services.DataObjects.Responses;
    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Events;
    using SolnoTix.Services.Localization;
    using SolnoTix.Services.Markets;
    using SolnoTix.Services.Performance;
    using SolnoTix.Services.Performance.Counters;
    using SolnoTix.Services.Portfolio;
    using SolnoTix.Services.Queues.Requests;
    using SolnoTix.Services.SessionManagement;
    using SolnoTix.TerminalModule.Business.Commands;
    using SolnoTix.TerminalModule.Business.Services;
    using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
    using SolnoTix.UI.ViewModels.Properties;

    using GoogleAnalytics.Services;

    using GALVENO.UI.ViewModels;
    using Microsoft.Practices.Prism.Events;
    using SolnoTix.Services.Portfolio.PendingOrders;
    using SolnoTix.Services.Portfolio.Positions;
    using SolnoTix.Services.Queues;
    using SolnoTix.TerminalModule.Business.Instruments;

    using ThreadOption = Microsoft.Practices.Prism.Events.ThreadOption;

    public sealed class SearchForMarketViewModel : InstrumentListViewModelBase<State, DataRow>, IDropDestination
	{
	    /// <summary>
	    /// Localization keys for the direction and order-type words used inside the pending order
	    /// and open position text.
	    /// </summary>
	    private const string BuyKey = "PendingOrders_Direction_Buy";

        private const string SellKey = "PendingOrders_Direction_Sell";

	    private const string OcoKey = "PendingOrders_OrderType_OCO";

        private const string SingleKey = "PendingOrders_OrderType_Single";

	    /// <summary>
	    /// DoSearch asks for MaxMarketsCount + 1 results, so a single response can hold up to 101
	    /// markets.
	    /// </summary>
	    internal const int MaxMarketsCount = 100;

        private static readonly string IsResultMessageVisiblePropertyName = PropertyName.For<SearchForMarketViewModel>(p => p.IsResultMessageVisible);

	    /// <summary>
	    /// Tag id that means no tag filter: ClearSearchExecuted resets to it, and CanExecuteSearch
	    /// does not count a selected tag with this id as a reason to search.
	    /// </summary>
	    private const int AllTagsId = 0;

        internal static readonly string SearchMaskPropertyName = PropertyName.For<SearchForMarketViewModel>(p => p.SearchMask);

		internal static readonly string SearchResultPropertyName = PropertyName.For<SearchForMarketViewModel>(p => p.SearchResult); 
		
		public const string GridIdText = "SearchForMarketViewModel";

		/// <summary>
		/// Column paths that GetNeedSort recognises; the constructor assigns the same list to
		/// SortablePathes.
		/// </summary>
		public const string BidSearchSortPath = "Data.MarketPrice.BidModel.Price";

		public const string MarketStatusSearchSortPath = "MarketStatusName";

		public const string OfferSearchSortPath = "Data.MarketPrice.OfferModel.Price";

		public const string HasOpenedPositionsSearchSortPath = "HasOpenPositions";

		public const string HasPendingOrderSearchSortPath = "HasPendingOrders";

		public const string SpreadSearchSortPath = "Data.MarketPrice.Spread";

		public const string ChangeSearchSortPath =  "Data.MarketPrice.Change";
		
		public const string ChangePercentageSearchSortPath =  "Data.MarketPrice.ChangePercentage";
		
		public const string DeltaSearchSortPath =  "Data.MarketPrice.Delta";
		
		public const string VolatilitySearchSortPath =  "Data.MarketPrice.Volatility";

		/// <summary>
		/// SetFocus raises a change notification under this name, so listeners can react to it as a
		/// focus request.
		/// </summary>
		internal static readonly string NeedSetFocusPropertyName = "NeedSetFocus";

        /// <summary>
        /// Both lookups are keyed by market id, replaced as a whole on each snapshot event and read
        /// by the Fill methods for every row.
        /// </summary>
        private Dictionary<int, PendingOrder[]> _orders;

        private Dictionary<int, OpenPosition[]> _openPositions;

        /// <summary>
        /// The autocomplete list can end with a localized "more" entry (see FillAutoComplete);
        /// picking it runs the full search instead of storing that text as the mask.
        /// </summary>
        public string SearchMask
		{
			get
			{
				return AutocomliteMarket.SearchMask;
			}
			set
			{
				if (value == GetString("SearchForMarket_More"))
				{
					OnSearchExecute();
					return;
				}
				AutocomliteMarket.SearchMask = value;
				OnPropertyChanged(SearchMaskPropertyName);
			}
		}

		/// <summary>
		/// Hidden while a search is running; afterwards it is shown only once the search details
		/// hold something. OnIsBusyChanged and the SearchDetails setter raise its change
		/// notification.
		/// </summary>
		public bool IsResultMessageVisible
		{
			get
			{
				if (IsBusy)
				{
					return false;
				}
				return SearchDetails.IsClear == false;
			}
		}

        /// <summary>
        /// Null is rejected. Each assignment refreshes the result text and visibility bindings and
        /// re-evaluates ClearSearchCommand, whose can-execute depends on IsClear.
        /// </summary>
        private SearchInfo SearchDetails
        {
            get
            {
                return _searchDetails;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _searchDetails = value;
                OnPropertyChanged(SearchResultPropertyName, IsResultMessageVisiblePropertyName);
                ClearSearchCommand.RaiseCanExecuteChanged();
            }
        }

		/// <summary>
		/// The text is rebuilt from the current details through the localization registry on every
		/// read, so raising SearchResultPropertyName is enough to relocalize it.
		/// </summary>
		public string SearchResult
		{
			get
			{
			    if (SearchDetails != null)
			    {
			        return SearchDetails.BuildText(LocalizationRegistry);
			    }
			    return string.Empty;
			}
		}

		public AutocomliteMarketViewModel AutocomliteMarket
		{
            get;
		    private set;
		}

		public void SetFocus()
		{
			OnPropertyChanged(NeedSetFocusPropertyName);
		}

		/// <summary>
		/// Nothing can be dropped on this panel, so Drop is never asked to act.
		/// </summary>
		public bool CanDrop(DropIndicationDetails details)
		{
			return false;
		}

		public void Drop(DropIndicationDetails details)
		{
		}

		public string PanelTitle
		{
			get
			{
				return GetString("SearchForMarket_Title");
			}
		}

		public override string GridId
		{
			get
			{
				return GridIdText;
			}
		}

		protected override string TitleResourceKey
		{
			get
			{
				return "Resources.SearchForMarket_Title";
			}
		}

		public override ICommonGridPropertyViewModel PropertyModel
		{
			get
			{
				return PropertyRegistry.Properties.SearchForMarket;
			}
		}

		public IDelegateCommand<InstrumentViewModel> OpenChartCommand
		{
			get;
			private set;
		}

		public IDelegateCommand SearchCommand
		{
			get;
			private set;
		}

		public IDelegateCommand ClearSearchCommand
		{
			get;
			private set;
		}

		private readonly IViewCommands _viewCommands;

		private readonly IDataFormatter _dataFormatter;

		private readonly IPortfolioService _portfolioService;

		private readonly IInstrumentService _instrumentService;

		private readonly IGoogleAnalyticsFacade _googleAnalyticsFacade;

	    private readonly IPerformanceService _performanceService;

	    private SearchInfo _searchDetails = new SearchInfo();

        public SearchForMarketViewModel(
            IMarketsService marketsService, 
            IPropertyRegistry propertyRegistry, 
            IDataFormatter dataFormatter,
			IInteractionService interactionService, 
            ILocalizationRegistry localizationRegistry, 
		    ISessionManager sessionManager,
			IEventAggregator eventAggregator, 
            IInstrumentCommands instrumentCommands,
            IPortfolioService portfolioService,
            IViewCommands viewCommands,
            IQueueFacade queueFacade,
            IInstrumentService instrumentService,
            IGoogleAnalyticsFacade googleAnalyticsFacade,
            IPerformanceService performanceService)
			:
			base(marketsService, propertyRegistry, interactionService, localizationRegistry, sessionManager, eventAggregator, instrumentCommands, viewCommands)
		{
            // Commands are created before events are subscribed and the autocomplete child is
            // built.
            _dataFormatter = dataFormatter;
            _portfolioService = portfolioService;
            _viewCommands = viewCommands;
            _instrumentService = instrumentService;
            _googleAnalyticsFacade = googleAnalyticsFacade;
            _performanceService = performanceService;

            // Clearing is enabled only while the search details are not clear.
            SearchCommand = new DelegateCommandEx(OnSearchExecute, CanExecuteSearch);
            ClearSearchCommand = new DelegateCommandEx(ClearSearchExecuted, () => SearchDetails.IsClear == false);
            OpenChartCommand = new DelegateCommandEx<InstrumentViewModel>(OnOpenChartCommand, CanOpenChartCommand);
			
            SubscribeToEvents();
            RestoreStateValues();

		    // The child's mask and tag changes both re-evaluate SearchCommand through the two
		    // handlers below.
		    AutocomliteMarket = new ExtendableAutocomliteMarketViewModel(localizationRegistry, queueFacade, sessionManager, MarketsService, Logger);
            AddChild(AutocomliteMarket);
            AutocomliteMarket.SelectedTagChanged += OnSelectedTagChanged;
		    AutocomliteMarket.PropertyChanged += OnAutocompliteMarketPropertyChanged;

            // The lookups start from the portfolio service's current orders and positions, so rows
            // created before the first snapshot event still get their text; open positions are
            // grouped into one array per MarketId.
            _orders = portfolioService.GetPendingOrders().ToMarketDictionary();
            _openPositions = portfolioService.GetOpenPositions()
                .GroupBy(e => e.MarketId)
                .ToDictionary(e => e.Key, e => e.ToArray());

		    SortablePathes = new[]
		        {
		            BidSearchSortPath,
		            MarketStatusSearchSortPath,
		            OfferSearchSortPath,
		            HasOpenedPositionsSearchSortPath,
		            HasPendingOrderSearchSortPath,
		            SpreadSearchSortPath,
		            ChangeSearchSortPath,
		            ChangePercentageSearchSortPath,
		            DeltaSearchSortPath,
		            VolatilitySearchSortPath
		        };
		}

        /// <summary>
        /// Only mask changes on the child matter here; other child properties do not affect whether
        /// a search can run.
        /// </summary>
        private void OnAutocompliteMarketPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
            if (e.PropertyName == AutocomliteMarketViewModel.SearchMaskPropertyName)
			{
                SearchCommand.RaiseCanExecuteChanged();
			}
		}

		private void OnSelectedTagChanged(object sender, EventArgs eventArgs)
		{
            SearchCommand.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Switching to another account clears the results and resets the filters through the clear
		/// command.
		/// </summary>
		private void OnTradingAccountChanging(AccountChangingEventArgs obj)
		{
			if (obj.AccountChangingMode == AccountChangingMode.Change)
			{
                ClearSearchCommand.Execute();
			}
		}

	    /// <summary>
	    /// The filter items are rebuilt from the new tags, and OnStateChanged then re-evaluates the
	    /// search, which CanExecuteSearch blocks while no primary tags exist.
	    /// </summary>
	    private void OnPrimaryTagsChanged(ApiPrimaryMarketTagDTO[] obj)
		{
            AutocomliteMarket.CreateFilterItems();
	        OnStateChanged();
	    }

		private bool CanOpenChartCommand(InstrumentViewModel arg)
		{
			return (arg != null);
		}

		private void OnOpenChartCommand(InstrumentViewModel obj)
		{
			InstrumentCommands.OpenChartCommand.Execute(obj);
		}

		/// <summary>
		/// The order and position summaries are built from localized templates, so they and the
		/// result text must be rebuilt when the language changes.
		/// </summary>
		protected override void OnLocalizationChangedEvent(EventArgs obj)
		{
			base.OnLocalizationChangedEvent(obj);
			OnPropertyChanged(SearchResultPropertyName);
            Instruments.ForEach(FillPendingOrderData);
            Instruments.ForEach(FillOpenPositionsData);
		}

		/// <summary>
		/// After the lookup is replaced and the rows refilled, CheckSorting runs because the open
		/// position values that rows are sorted by may have changed.
		/// </summary>
		private void OnOpenPositionsShapshotChanged(OpenPosition[] obj)
		{
            _openPositions = obj.ToMarketDictionary();
            Instruments.ForEach(FillOpenPositionsData);
			CheckSorting();
		}

		/// <summary>
		/// Same as the open positions handler, but for pending orders.
		/// </summary>
		private void OnPendingOrdersShapshotChanged(PendingOrder[] obj)
		{
            _orders = obj.ToMarketDictionary();
            Instruments.ForEach(FillPendingOrderData);
			CheckSorting();
		}

		/// <summary>
		/// Restores the default filters: CFD and spread markets on, options off, all tags, an empty
		/// mask and no option filter. _searchDetails is cleared in place without going through its
		/// setter, so only the visibility notification is raised here.
		/// </summary>
		private void ClearSearchExecuted()
		{
            AutocomliteMarket.Clear();

            State.ShowCdfMarket = true;
		    State.ShowSpreadMarket = true;
		    State.ShowOptionsMarket = false;
		    State.TagId = AllTagsId;
		    SearchCommand.RaiseCanExecuteChanged();
		    State.SearchMask = string.Empty;
		    State.OptionFilter = null;
		    
            _searchDetails.Clear();
			Instruments.Clear();
			OnPropertyChanged(IsResultMessageVisiblePropertyName);
		}

		/// <summary>
		/// Looks up the id of the primary tag named "FX", using int.MinValue when there is none,
		/// and picks SearchTag when the selected tag differs from it. Example: FX has id 5 and tag
		/// 0 is selected, so the result is SearchTag; with tag 5 selected it is Search.
		/// </summary>
		private EventActions GetEventAction()
		{
			var all = MarketsService.PrimaryTags.FirstOrDefault(e => e.Name == "FX").Return(e => e.MarketTagId, int.MinValue);

			if (AutocomliteMarket.GetSelectedTag().TagId != all)
			{
				return EventActions.SearchTag;
			}

			return EventActions.Search;
		}

        /// <summary>
        /// Starts a performance counter keyed by GetEventAction, which OnMarketSearchResult stops
        /// and the error path of DoSearch aborts. The autocomplete timer is stopped and the child's
        /// inputs are copied into State before DoSearch reads them.
        /// </summary>
        private void OnSearchExecute()
        {
            _googleAnalyticsFacade.TrackEvent(EventActions.SearchTag, null);
			_performanceService.Start(PerformanceCounterType.Actions, GetEventAction());
            AutocomliteMarket.StopTimer();
            AutocomliteMarket.FillState(State);
            DoSearch();
        }

        /// <summary>
        /// Adds the option filter's postfix after a space. Example: "EUR" with an option filter set
        /// becomes "EUR " plus that postfix, and stays "EUR" when none is set.
        /// </summary>
        private string GetQuery(string query)
        {
            if (State.OptionFilter.HasValue)
            {
                return query + " " + State.OptionFilter.Value.GetPostfix();
            }

            return query;
        }

		/// <summary>
		/// Sets the item count from the response length and stores the details, which raises the
		/// bindings. Checked rows of the old results are unsubscribed before the refill and those
		/// of the new results are subscribed after it, so subscriptions always follow the visible
		/// rows. The response also feeds the autocomplete list.
		/// </summary>
		private void OnMarketSearchResult(SearchInfo details, FullMarketInformationSearchWithTagsResponseDTO response)
		{
            details.ItemCount = response.MarketInformation.Length;
			IsBusy = false;
			SearchDetails = details;
		    SubscribeMarkets(false);
			Instruments.Fill(response.MarketInformation.Select(CreateModel));
			SubscribeMarkets(true);
            AutocomliteMarket.FillAutoComplete(response.MarketInformation.Cast<IMarketBaseInfo>().ToArray());
			_performanceService.Stop(PerformanceCounterType.Actions, GetEventAction());
		}

		/// <summary>
		/// Wraps the instrument model for the market, attaches the shared order and position
		/// commands, and fills both summaries from the current lookups.
		/// </summary>
		private DataRow CreateModel(ApiMarketInformationDTO arg)
		{
            var result = new DataRow(MarketsService, _instrumentService.GetModel(arg));
            result.PendingOrdersCommand = _viewCommands.PendingOrdersCommand;
            result.OpenPositionsCommand = _viewCommands.OpenPositionsCommand;
			FillPendingOrderData(result);
			FillOpenPositionsData(result);
			return result;
		}

		/// <summary>
		/// Price subscriptions for the shown rows are released before the base class closes.
		/// </summary>
		public override void OnClose()
		{
			SubscribeMarkets(false);
			base.OnClose();
		}

		/// <summary>
		/// Every handler runs on the UI thread because each one changes bound rows or properties.
		/// </summary>
		protected override void SubscribeToEvents()
		{
			base.SubscribeToEvents();

		    EventAggregator.GetEvent<PendingOrdersShapshotChangedEvent>().Subscribe(OnPendingOrdersShapshotChanged, ThreadOption.UIThread);
			EventAggregator.GetEvent<OpenPositionsShapshotChangedEvent>().Subscribe(OnOpenPositionsShapshotChanged, ThreadOption.UIThread);
			EventAggregator.GetEvent<PrimaryTagsChangedEvent>().Subscribe(OnPrimaryTagsChanged, ThreadOption.UIThread);
			EventAggregator.GetEvent<AccountChangingEvent>().Subscribe(OnTradingAccountChanging, ThreadOption.UIThread);
		}

		/// <summary>
		/// Mirrors SubscribeToEvents and removes exactly the four subscriptions added there.
		/// </summary>
		protected override void UnsubscribeToEvents()
		{
			base.UnsubscribeToEvents();

		    EventAggregator.GetEvent<PendingOrdersShapshotChangedEvent>().Unsubscribe(OnPendingOrdersShapshotChanged);
			EventAggregator.GetEvent<OpenPositionsShapshotChangedEvent>().Unsubscribe(OnOpenPositionsShapshotChanged);
			EventAggregator.GetEvent<PrimaryTagsChangedEvent>().Unsubscribe(OnPrimaryTagsChanged);
			EventAggregator.GetEvent<AccountChangingEvent>().Unsubscribe(OnTradingAccountChanging);
		}

		/// <summary>
		/// Commands whose can-execute depends on the current instrument are re-evaluated.
		/// </summary>
		protected override void OnCurrentInstrumentChanged()
		{
			base.OnCurrentInstrumentChanged();
			InstrumentCommands.ShowInfoCommand.RaiseCanExecuteChanged();
			InstrumentCommands.OpenChartCommand.RaiseCanExecuteChanged();
			InstrumentCommands.OpenWatchlistsToAddCommand.RaiseCanExecuteChanged();
			InstrumentCommands.OpenNewsCommand.RaiseCanExecuteChanged();
			OpenChartCommand.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Returns null for Save, so no state is saved for this panel. For other actions the
		/// child's current inputs are copied into State first.
		/// </summary>
		public override State GetCurrentState(GetStateAction action)
		{
			if (action == GetStateAction.Save)
			{
				return null;
			}
		    AutocomliteMarket.FillState(State);
			return base.GetCurrentState(action);
		}

		protected override void OnGridStateChanged()
		{
			base.OnGridStateChanged();
            
			// Nothing to adjust until a grid state exists.
			if (GridState == null)
			{
				return;
			}
            
			// check for property that set on server
            if (!SessionManager.ServerSettings.MarketSearch.ShowOptionFilters)
            {
                // hide columns
                GridState.HideColumn("Volatility");
                GridState.HideColumn("Delta");    
            }
		}

		protected override void SetDefaultGridState(GridState state, IGridView grid)
		{
			base.SetDefaultGridState(state, grid);

			// The expiry and relevance columns start hidden in the default layout.
			state["ExpiryUtc"].IsVisible = false;
			state["Relevance"].IsVisible = false;
		}

		/// <summary>
		/// For a popular search, the tag comes from the server's popular tag id, or all tags when
		/// the server gives none; in that case only a mask of two or more characters lets the
		/// search run. The state is pushed to the child before the search check.
		/// </summary>
		protected override void OnStateChanged()
		{
			base.OnStateChanged();

			if (State.NeedPopularSearch == true)
			{
				State.TagId = SessionManager.ServerSettings.PopularMarketTagId ?? AllTagsId;
			}

			AutocomliteMarket.SetState(State);
			SearchCommand.RaiseCanExecuteChanged();
			
            if (CanExecuteSearch())
			{
				DoSearch();
			}
		}

		/// <summary>
		/// Autocomplete is paused while a search runs, and the result message is hidden until it
		/// finishes.
		/// </summary>
		protected override void OnIsBusyChanged()
		{
			base.OnIsBusyChanged();
			AutocomliteMarket.StopAutocomplite = IsBusy;
			OnPropertyChanged(IsResultMessageVisiblePropertyName);
		}

        /// <summary>
        /// Picks a comparison for the sorted column. Price, change, delta, volatility, spread and
        /// status only consider checked rows, while the open position and pending order flags
        /// consider all rows; any unknown path returns false.
        /// </summary>
        protected override bool GetNeedSort(string path, ListSortDirection sortDirection)
        {
            switch(path)
            {
                case BidSearchSortPath:
                    return GetNeedSort(sortDirection, (f, s) => f.Data.MarketPrice.Bid.CompareTo(s.Data.MarketPrice.Bid), true);

                case OfferSearchSortPath:
                    return GetNeedSort(sortDirection, (f, s) => f.Data.MarketPrice.Offer.CompareTo(s.Data.MarketPrice.Offer), true);

                case ChangeSearchSortPath:
                    return GetNeedSort(sortDirection, (f, s) => CompareNullableDecimal(f.Data.MarketPrice.Change, s.Data.MarketPrice.Change), true);

                case ChangePercentageSearchSortPath:
                    return GetNeedSort(sortDirection, (f, s) => CompareNullableDecimal(f.Data.MarketPrice.ChangePercentage, s.Data.MarketPrice.ChangePercentage), true);

                case DeltaSearchSortPath:
                    return GetNeedSort(sortDirection, (f, s) => CompareNullableDecimal(f.Data.MarketPrice.Delta, s.Data.MarketPrice.Delta), true);

                case VolatilitySearchSortPath:
                    return GetNeedSort(sortDirection, (f, s) => CompareNullableDecimal(f.Data.MarketPrice.Volatility, s.Data.MarketPrice.Volatility), true);

                case SpreadSearchSortPath:
				    return GetNeedSort(sortDirection, (f, s) => f.Data.MarketPrice.Spread.CompareTo(s.Data.MarketPrice.Spread), true);
				
                case MarketStatusSearchSortPath:
				    return GetNeedSort(sortDirection, (f, s) => String.Compare(f.MarketStatusName, s.MarketStatusName, StringComparison.Ordinal), true);
				
                case HasOpenedPositionsSearchSortPath:
				    return GetNeedSort(sortDirection, (f, s) => f.HasOpenPositions.CompareTo(s.HasOpenPositions), false);
				
                case HasPendingOrderSearchSortPath:
				    return GetNeedSort(sortDirection, (f, s) => f.HasPendingOrders.CompareTo(s.HasPendingOrders), false);

			}
            return false;
        }

		/// <summary>
		/// With onlyChecked false every row passes the filter; with true only checked rows do.
		/// </summary>
		private bool GetNeedSort(ListSortDirection sortDirection, Func<DataRow, DataRow, int> getDiff, bool onlyChecked)
        {
            return GetNeedSort(sortDirection, getDiff, e => (onlyChecked == false || e.IsChecked));
		}

		/// <summary>
		/// Only checked rows take part; an empty grid returns early without calling the markets
		/// service.
		/// </summary>
		private void SubscribeMarkets(bool isSubscribe)
		{
			if (Instruments.IsEmpty())
			{
				return;
			}
			
            var markets = Instruments.Where(e => e.IsChecked).Select(e => e.MarketId).ToArray();
			
			if (isSubscribe)
			{
				MarketsService.Subscribe(markets, this);
			}
			else
			{
				MarketsService.UnSubscribe(markets, this);
			}
		}

		/// <summary>
		/// A market with no entry gets null. Each order is marked OCO when it is in an OCO group,
		/// or when its parent order, looked up by ParentOrderId, has it as an attached pair.
		/// Trailing orders use the trailing label, and guaranteed orders get "(GTD)" appended to
		/// their type.
		/// </summary>
		private void FillPendingOrderData(DataRow instrument)
		{
			PendingOrder[] orders;

			if (_orders.TryGetValue(instrument.MarketId, out orders) == false)
			{
				instrument.PendingOrders = null;
				return;
			}

			var builder = new StringBuilder();

			foreach (var item in orders)
			{
			    var parentOrder = item.ParentOrderId.Return(e => _portfolioService.GetOrder(e.Value));
			    string oco = item.InOco || parentOrder != null && parentOrder.HasAttachedPair(item.OrderId) ? OcoKey : SingleKey;
				string orderType = GetString(item.Type);
				string strLocalizationKey = item.IsTrailing ? OrdersLocalizationsHelper.TrailingStopOrder(LocalizationRegistry) : (item.Guaranteed ? (orderType + "(GTD)") : orderType);
				
                var market = MarketsService.GetMarket(item.MarketId);

				string template = GetString("SearchForMarketViewModel_PendingTemplate",
                                            GetString(oco),
                                            strLocalizationKey,
                                            GetString(item.IsBuy ? BuyKey : SellKey), 
											_dataFormatter.FormatAmount(item.Amount),
											_dataFormatter.FormatPrice(item.TriggerPrice, market), 
                                            item.TicketId);
				builder.AppendLine(template);
			}

			// The trailing newline from the last AppendLine is cut off. Example: lines "a" and "b"
			// give "a", newline, "b", newline; dropping NewLine.Length characters leaves "a",
			// newline, "b". Math.Max keeps an empty builder at length 0.
			instrument.PendingOrders = builder.ToString(0, Math.Max(0, builder.Length - Environment.NewLine.Length));
		}

		/// <summary>
		/// Same layout as FillPendingOrderData, one templated line for each open position in the
		/// market.
		/// </summary>
		private void FillOpenPositionsData(DataRow instrument)
		{
			OpenPosition[] orders;

			if (_openPositions.TryGetValue(instrument.MarketId, out orders) == false)
			{
				instrument.OpenPositions = null;
				return;
			}

			var builder = new StringBuilder();

			foreach (var item in orders)
			{
				var market = MarketsService.GetMarket(item.MarketId);

			    string template = GetString("SearchForMarketViewModel_OpenPositionsTemplate",
                                            GetString(item.IsBuy ? BuyKey : SellKey), 
											_dataFormatter.FormatAmount(item.Amount),
											_dataFormatter.FormatPrice(item.TriggerPrice, market),
                                            item.TicketId);
				builder.AppendLine(template);
			}

			instrument.OpenPositions = builder.ToString(0, Math.Max(0, builder.Length - Environment.NewLine.Length));
		}
		
	    /// <summary>
	    /// The search info is captured from the child before the request is sent, so the result is
	    /// paired with the inputs as they stood at that moment. On error, busy is cleared, the
	    /// error is reported and the performance counter is aborted.
	    /// </summary>
	    private void DoSearch()
		{
			IsBusy = true;

			var param = new FullSearchWithTagsParams
			{
				Query = GetQuery(State.SearchMask),
				TagId = State.TagId,
				CheckCfdProducts = State.ShowCdfMarket,
				CheckOptions = State.ShowOptionsMarket,
				CheckSpreadProducts = State.ShowSpreadMarket,
				UseMobileShortName = true,
				MaxResults = MaxMarketsCount + 1
			};

			var searchDetails = AutocomliteMarket.GetSearchInfo();

			MarketsService.SearchMarkets(
				param,
				p => OnMarketSearchResult(searchDetails, p),
				p =>
					{
						IsBusy = false;
						OnError(p);
						_performanceService.Abort(PerformanceCounterType.Actions, GetEventAction());
					});
		}
        
	    /// <summary>
	    /// No search runs while primary tags are missing. A mask that is not blank and longer than
	    /// one character is enough; otherwise a selected tag other than all tags is needed.
	    /// Example: "E" with tag 0 gives false, "EU" gives true, and "E" with tag 7 gives true.
	    /// </summary>
	    private bool CanExecuteSearch()
		{
			if (MarketsService.PrimaryTags.IsEmpty())
			{
				return false;
			}
			if (String.IsNullOrWhiteSpace(AutocomliteMarket.SearchMask) == false && AutocomliteMarket.SearchMask.Length > 1)
			{
			    return true;
			}
		    TagFilterMenuItemViewModel tag = AutocomliteMarket.GetSelectedTag();
			if (tag == null)
			{
			    return false;
			}
		    return tag.TagId != AllTagsId;
        }

        /// <summary>
        /// Offers the first 20 found markets as name and id pairs. When more than 20 came back it
        /// adds a localized "more" entry with id -1, whose text the SearchMask setter treats as a
        /// request to run the full search.
        /// </summary>
        internal class ExtendableAutocomliteMarketViewModel : AutocomliteMarketViewModel
        {
            public ExtendableAutocomliteMarketViewModel(ILocalizationRegistry localizationRegistry, IQueueFacade queueFacade, ISessionManager sessionManager, IMarketsService marketsService, ILogger logger) 
                : base(localizationRegistry, queueFacade, sessionManager, marketsService, logger)
            {
            }

            internal override void FillAutoComplete(IMarketBaseInfo[] markets)
            {
                var appened = markets
                    .Select(e => new NameValuePair<int>(e.Name, e.MarketId))
                    .Take(20);

                if (markets.Length > 20)
                {
                    appened = appened.Concat(new[] { new NameValuePair<int>(GetString("SearchForMarket_More"), -1) });
                }

                AutoComplete = appened.ToArray();
            }
        }
	}
}
