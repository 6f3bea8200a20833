/*
 * Drives a market search panel. The autocomplete child model holds the typed mask and the selected
 * tag. SearchCommand copies them into the shared SearchForMarketState and sends a full search with
 * tag and product filters to the markets service. It then fills the grid rows and the autocomplete
 * suggestions from the result. State passes both ways: SetState pushes it into the autocomplete,
 * FillState reads it back, and RestoreState and GetCurrentState store it across sessions. Event
 * aggregator subscriptions refresh the rows when positions or orders change, clear the search on
 * an account change, and run the search again when the primary tags arrive.
 */
namespace SolnoTix.TerminalModule.ViewModels.Lists.Markets.SearchForMarket
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;

    using IxneDor.Collections;
    using IxneDor.Helpers;
    using GALVENO.Services.Time;
    using SolnoTix.Enums;
    using SolnoTix.Interfaces;
    using GALVENO.UI.Commands;
    using GALVENO.UI.Core;
    using GALVENO.UI.GridView;
    using GALVENO.UI.Interfaces;
    using GALVENO.UI.ViewModels;

    using SolnoTix.Controls.GridView;
    using SolnoTix.Services.DataObjects;
    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Events;
    using SolnoTix.Services.Interfaces;
    using SolnoTix.Services.Markets;
    using SolnoTix.Services.Performance;
    using SolnoTix.Services.Performance.Counters;
    using SolnoTix.Services.Portfolio;
    using SolnoTix.Services.Portfolio.PendingOrders;
    using SolnoTix.Services.Portfolio.Positions;
    using SolnoTix.Services.Queues;
    using SolnoTix.Services.Server.Clients;
    using SolnoTix.Services.Settings;
    using SolnoTix.TerminalModule.Business.Commands;
    using SolnoTix.TerminalModule.Business.Instruments;
    using SolnoTix.TerminalModule.Business.Storage;
    using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
    using SolnoTix.TerminalModule.ViewModels.Lists.SearchForMarket;
    using GoogleAnalytics.Services;
    using Prism.Events;

    public sealed class SearchForMarketViewModel : InstrumentListViewModelBase<SearchForMarketRow>, IDropDestination, IStatefulAware
    {
        /// <summary>
        /// The query asks for MaxMarketsCount + 1 results, that is 101. The real result length is
        /// recorded in the search details.
        /// </summary>
        internal const int MaxMarketsCount = 100;

        /// <summary>
        /// Tag id 0 means no tag filter. CanExecuteSearch treats it the same as no selected tag,
        /// and OnStateChanged falls back to it when the server has no popular tag.
        /// </summary>
        private const int AllTagsId = 0;

        internal const string DeltaColumnName = "Delta";        // Don't change.

        internal const string VolatilityColumnName = "Volatility";        // Don't change.

        private const string ChangePercentageColumnName = "ChangePercentage";        // Don't change.

        private const string ExpiryUtcColumnName = "ExpiryUtc";       // Don't change.

        private const string RelevanceColumnName = "Relevance";       // Don't change.

        /// <summary>
        /// This is the primary tag name whose id makes a search count as an FX search for the
        /// performance counter.
        /// </summary>
        private const string FxMarketTag = "FX";

        internal static readonly string SearchResultPropertyName =
            PropertyName.For<SearchForMarketViewModel>(p => p.SearchResult);

        /// <summary>
        /// The name is only raised as a change notification by SetFocus, so the view can react to
        /// it. No property holds a value for it.
        /// </summary>
        internal static readonly string NeedSetFocusPropertyName = "NeedSetFocus";        // Don't change.

        private readonly IInstrumentService _instrumentService;

        private readonly IGoogleAnalyticsFacade _googleAnalyticsFacade;

        private readonly IDataFormatter _dataFormatter;

        private readonly IPortfolioService _portfolioService;

        private readonly IPropertyRegistry _propertyRegistry;

        private readonly IKpiSearchService _kpiService;

        private SearchForMarketState _state;

        private SearchInfo _searchDetails = new SearchInfo();

        public bool CanShowAlerts => this.InstrumentCommands.CanShowAlerts;

        public string SearchMask
        {
            get
            {
                return this.AutocompleteMarket.SearchMask;
            }

            set
            {
                // Picking the localized "more" entry from the autocomplete runs a full search. The
                // entry's text is not stored as the mask.
                if (value == this.GetString("SearchForMarket_More"))
                {
                    this.SearchCommand.Execute();
                    return;
                }

                this.AutocompleteMarket.SearchMask = value;
                // The value lives in the autocomplete model, so this view model has to raise the
                // notification itself.
                this.OnPropertyChanged("SearchMask");
            }
        }

        public bool IsResultMessageVisible
        {
            get
            {
                return !this._searchDetails.IsClear;
            }
        }

        private SearchInfo SearchDetails
        {
            get
            {
                return this._searchDetails;
            }

            set
            {
                // Null is rejected because IsResultMessageVisible and CanClearSearchCommand read
                // IsClear from the field without checking it.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this._searchDetails = value;
                this.OnPropertyChanged(SearchResultPropertyName, "IsResultMessageVisible");

                // Clear can only run when the details are not clear, so the command has to be
                // re-evaluated whenever the details are replaced.
                this.ClearSearchCommand.RaiseCanExecuteChanged();
            }
        }

        public string SearchResult
        {
            get
            {
                if (this.SearchDetails != null)
                {
                    // The text is rebuilt on every read with the current localization, which is
                    // why OnLocalizationChangedEvent raises SearchResult.
                    return this.SearchDetails.BuildText(this.LocalizationRegistry);
                }

                return string.Empty;
            }
        }

        public AutocompleteMarketViewModel AutocompleteMarket { get; }

        public void SetFocus()
        {
            this.OnPropertyChanged(NeedSetFocusPropertyName);
        }

        public bool CanDrop(DropIndicationDetails details)
        {
            // This panel never accepts dropped items, and Drop hands back no action.
            return false;
        }

        public Action Drop(DropIndicationDetails details)
        {
            return null;
        }

        public bool CanDropInside(DropIndicationDetails details)
        {
            return false;
        }

        public string PanelTitle
        {
            get
            {
                return this.GetString("SearchForMarket_Title");
            }
        }

        public SearchForMarketState State
        {
            get
            {
                return this._state;
            }

            set
            {
                // After storing the value, Set calls OnStateChanged, so assigning a state can
                // start a search straight away.
                this.Set(ref this._state, value, this.OnStateChanged);
            }
        }

        public override string GridId
        {
            get
            {
                return "SearchForMarketViewModel";
            }
        }

        public override ICommonGridPropertyViewModel PropertyModel
        {
            get
            {
                return this._propertyRegistry.Properties.SearchForMarket;
            }
        }

        public IAsyncCommand SearchCommand { get; }

        public IDelegateCommand ClearSearchCommand { get; }

        public IDelegateCommand PendingOrdersCommand { get; }

        public IDelegateCommand OpenPositionsCommand { get; }

        public SearchForMarketViewModel(
            IMarketsService marketsService,
            IPropertyRegistry propertyRegistry,
            IDataFormatter dataFormatter,
            IInteractionService interactionService,
            IxneDor.Interfaces.Localization.ILocalizationRegistry localizationRegistry,
            ISession session,
            IEventAggregator eventAggregator,
            IInstrumentCommands instrumentCommands,
            IPortfolioService portfolioService,
            IViewCommands viewCommands,
            ITradingApiService tradingApiService,
            IInstrumentService instrumentService,
            IGoogleAnalyticsFacade googleAnalyticsFacade,
            IKpiSearchService kpiService)
            : base(marketsService, propertyRegistry, interactionService, localizationRegistry, session, eventAggregator, instrumentCommands, viewCommands)
        {
            this._dataFormatter = dataFormatter;
            this._portfolioService = portfolioService;
            this._instrumentService = instrumentService;
            this._googleAnalyticsFacade = googleAnalyticsFacade;
            this._propertyRegistry = propertyRegistry;
            this._kpiService = kpiService;

            // The performance action comes from a lambda, so GetEventAction is evaluated against
            // the tag selected at the time the command runs.
            this.SearchCommand = new AsyncCommand(this.OnSearchExecute, this.CanExecuteSearch).WithPerformance(PerformanceCounterType.Actions, () => this.GetEventAction(), null);
            this.ClearSearchCommand = new DelegateCommandEx(this.ClearSearchExecuted, this.CanClearSearchCommand);

            this.SubscribeToEvents();

            this.AutocompleteMarket = new ExtendableAutocompleteMarketViewModel(localizationRegistry, tradingApiService, session, this.MarketsService, this.Logger, new CiDispatcherTimer(), new TagFilterBuilder(localizationRegistry));

            this.AddChild(this.AutocompleteMarket);
            // Tag and mask changes both feed CanExecuteSearch, so the search button turns on and
            // off while the user types or picks a tag.
            this.AutocompleteMarket.SelectedTagChanged += this.OnSelectedTagChanged;
            this.AutocompleteMarket.PropertyChanged += this.OnAutocompleteMarketPropertyChanged;

            this.PendingOrdersCommand = viewCommands.PendingOrdersCommand;
            this.OpenPositionsCommand = viewCommands.OpenPositionsCommand;
        }

        private void OnOpenPositionsSnapshotChanged(OpenPosition[] positions)
        {
            // The snapshot payload is ignored. Each row recomputes its own position data through
            // the portfolio service it was created with.
            this.Items.ForEach(e => e.FillOpenPositions());
        }

        private void OnPendingOrdersSnapshotChanged(PendingOrdersSnapshotChangedEventArgs args)
        {
            this.Items.ForEach(e => e.FillPendingOrders());
        }

        private void OnServerSettingsChangedEvent(IServerSettings settings)
        {
            // CanShowAlerts forwards to the instrument commands, so bindings are told to read it
            // again after the settings change.
            this.OnPropertyChanged("CanShowAlerts");
        }

        private void OnAutocompleteMarketPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Among the autocomplete's properties, CanExecuteSearch reads only the mask, so other
            // changes are ignored.
            if (e.PropertyName != "SearchMask")
            {
                return;
            }

            this.SearchCommand.RaiseCanExecuteChanged();
        }

        private void OnSelectedTagChanged(object sender, EventArgs eventArgs)
        {
            this.SearchCommand.RaiseCanExecuteChanged();
        }

        private void OnTradingAccountChanging(EventArgs args)
        {
            // Switching account clears the mask, the filters and the rows, so results from the
            // previous account are not left on screen.
            this.ClearSearchCommand.Execute();
        }

        private void OnPrimaryTagsChanged(ApiPrimaryMarketTagDTO[] tags)
        {
            // The filter items are rebuilt from the new tags and the saved state is applied again,
            // so the tag selection maps onto the new items before the search runs.
            this.AutocompleteMarket.CreateFilterItems();
            this.AutocompleteMarket.SetState(this.State);
            this.SearchCommand.Execute();
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);

            this.OnPropertyChanged(SearchResultPropertyName);
        }

        private void ClearSearchExecuted()
        {
            this.AutocompleteMarket.Clear();
            // The filters reset to their defaults: CFD and spread markets shown, options hidden,
            // all tags.
            this.State.ShowCdfMarket = true;
            this.State.ShowSpreadMarket = true;
            this.State.ShowOptionsMarket = false;
            this.State.TagId = AllTagsId;
            this.SearchCommand.RaiseCanExecuteChanged();
            this.State.SearchMask = string.Empty;
            this.State.OptionFilter = null;
            // The details are cleared in place instead of through the SearchDetails setter, so the
            // visibility notification is raised by hand below.
            this._searchDetails.Clear();
            this.Items.Clear();
            this.OnPropertyChanged("IsResultMessageVisible");
        }

        private bool CanClearSearchCommand()
        {
            return !this._searchDetails.IsClear;
        }

        private EventActions GetEventAction()
        {
            // If no primary tag is named FX, int.MinValue stands in for its id so that no real tag
            // matches. An FX tag selection gives AllFxMarketSearch; no tag or any other tag gives
            // MarketSearch.
            var fxTag = this.MarketsService.PrimaryTags.FirstOrDefault(e => e.Name == FxMarketTag)?.MarketTagId ?? int.MinValue;
            var tag = this.AutocompleteMarket.GetSelectedTag();

            return tag == null
                ? EventActions.MarketSearch
                : tag.TagId == fxTag ? EventActions.AllFxMarketSearch : EventActions.MarketSearch;
        }

        private async Task OnSearchExecute()
        {
            // Analytics always records MarketSearch here, even for FX searches. Only the
            // performance counter tells the two apart.
            this._googleAnalyticsFacade.TrackEvent(EventActions.MarketSearch);

            // The pending autocomplete timer is stopped and the current UI input is copied into
            // the state, so the query below uses what is on screen.
            this.AutocompleteMarket.StopTimer();
            this.AutocompleteMarket.FillState(this.State);

            // Autocomplete stays suspended while the search is awaited and is turned back on once
            // the results have been applied.
            this.AutocompleteMarket.StopAutocomplete = true;
            var query = new FullSearchWithTagsParams
                            {
                                Query = this.GetQuery(this.State.SearchMask),
                                TagId = this.State.TagId,
                                CheckCfdProducts = this.State.ShowCdfMarket,
                                CheckOptions = this.State.ShowOptionsMarket,
                                CheckSpreadProducts = this.State.ShowSpreadMarket,
                                UseMobileShortName = false,
                                MaxResults = MaxMarketsCount + 1
                            };

            // The search info is taken from the autocomplete before the await, so it describes the
            // input that was actually sent.
            var searchDetails = this.AutocompleteMarket.GetSearchInfo();

            // The KPI measurement covers the server call, building the rows and filling the
            // autocomplete.
            this._kpiService.Start();

            var result = await this.MarketsService.SearchMarkets(query);
            searchDetails.ItemCount = result.Length;

            this.SearchDetails = searchDetails;

            // Each result is wrapped in a row that gets the portfolio service, so the row can
            // later fill its own position and order data.
            this.Items.Fill(
                result.Select(
                    arg =>
                    new SearchForMarketRow(
                        this._instrumentService.GetModel(arg),
                        this._dataFormatter,
                        this._portfolioService,
                        this.LocalizationRegistry,
                        this.EventAggregator)));
            // The same results also become the autocomplete suggestions.
            this.AutocompleteMarket.FillAutoComplete(result.Cast<IMarketBaseInfo>().ToArray());

            this.AutocompleteMarket.StopAutocomplete = false;
            this._kpiService.Stop();
        }

        private string GetQuery(string query)
        {
            if (this.State.OptionFilter.HasValue)
            {
                // With an option filter set, a space and the filter's postfix are appended. For
                // example, "abc" becomes "abc " plus the postfix. A null filter leaves the query
                // unchanged.
                return query + " " + this.State.OptionFilter.Value.GetPostfix();
            }

            return query;
        }

        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();

            // Every handler runs on the UI thread because each one touches Items, commands or
            // bound properties.
            this.EventAggregator.GetEvent<PrimaryTagsChangedEvent>().Subscribe(this.OnPrimaryTagsChanged, ThreadOption.UIThread);
            this.EventAggregator.GetEvent<ClientAccountChangedEvent>().Subscribe(this.OnTradingAccountChanging, ThreadOption.UIThread);
            this.EventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(this.OnServerSettingsChangedEvent, ThreadOption.UIThread);
            this.EventAggregator.GetEvent<PendingOrdersSnapshotChangedEvent>().Subscribe(this.OnPendingOrdersSnapshotChanged, ThreadOption.UIThread);
            this.EventAggregator.GetEvent<OpenPositionsSnapshotChangedEvent>().Subscribe(this.OnOpenPositionsSnapshotChanged, ThreadOption.UIThread);
        }

        protected override void UnsubscribeFromEvents()
        {
            base.UnsubscribeFromEvents();

            // Each subscription made in SubscribeToEvents is removed here with the same handler.
            this.EventAggregator.GetEvent<PrimaryTagsChangedEvent>().Unsubscribe(this.OnPrimaryTagsChanged);
            this.EventAggregator.GetEvent<ClientAccountChangedEvent>().Unsubscribe(this.OnTradingAccountChanging);
            this.EventAggregator.GetEvent<ServerSettingsChangedEvent>().Unsubscribe(this.OnServerSettingsChangedEvent);
            this.EventAggregator.GetEvent<PendingOrdersSnapshotChangedEvent>().Unsubscribe(this.OnPendingOrdersSnapshotChanged);
            this.EventAggregator.GetEvent<OpenPositionsSnapshotChangedEvent>().Unsubscribe(this.OnOpenPositionsSnapshotChanged);
        }

        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();

            // These commands depend on the selected row, so they are asked to re-check whether
            // they can run.
            this.InstrumentCommands.ShowInfoCommand.RaiseCanExecuteChanged();
            this.InstrumentCommands.OpenChartCommand.RaiseCanExecuteChanged();
            this.InstrumentCommands.OpenWatchlistsToAddCommand.RaiseCanExecuteChanged();
            this.InstrumentCommands.OpenNewsCommand.RaiseCanExecuteChanged();
        }

        protected override void OnGridStateChanged()
        {
            base.OnGridStateChanged();

            if (this.GridState == null)
            {
                return;
            }

            // The option columns are hidden on every grid state change unless the server enables
            // option filters, which overrides a saved layout that showed them.
            if (!this.Session.ServerSettings.MarketSearch.ShowOptionFilters)
            {
                this.GridState.HideColumn(VolatilityColumnName);
                this.GridState.HideColumn(DeltaColumnName);
            }
        }

        protected override void SetDefaultGridState(SolnoTix.Controls.GridState state, IGridView grid)
        {
            base.SetDefaultGridState(state, grid);

            // By default the layout hides these five columns. They can still be shown later
            // through the grid state.
            state[VolatilityColumnName].IsVisible = false;
            state[DeltaColumnName].IsVisible = false;
            state[ChangePercentageColumnName].IsVisible = false;
            state[ExpiryUtcColumnName].IsVisible = false;
            state[RelevanceColumnName].IsVisible = false;
        }

        private void OnStateChanged()
        {
            if (this.State.NeedPopularSearch)
            {
                // A popular search swaps in the server's popular tag, or all tags if none is
                // configured.
                this.State.TagId = this.Session.ServerSettings.PopularMarketTagId ?? AllTagsId;
            }

            // The state is pushed into the autocomplete before CanExecute is checked, because
            // CanExecuteSearch reads the mask and tag from there. For example, a one-character
            // mask with tag 0 does not search.
            this.AutocompleteMarket.SetState(this.State);
            this.SearchCommand.RaiseCanExecuteChanged();

            if (this.SearchCommand.CanExecute())
            {
                this.SearchCommand.Execute();
            }
        }

        public override void SetViewInfo(ViewType viewType, Guid id)
        {
            base.SetViewInfo(viewType, id);

            // The key is the view type's text followed by the id, which identifies this panel's
            // stored state.
            this.Key = $"{viewType}{id}";
        }

        public string Key { get; private set; }

        public void RestoreState(object state)
        {
            var castToState = state as SearchForMarketState;
            // Anything that is not a SearchForMarketState, including null, is replaced by the
            // server's default state. Assigning it goes through Set and can trigger a search.
            this.State = castToState ?? SearchForMarketState.CreateDefaultState(this.Session.ServerSettings);
            this.AutocompleteMarket.SetState(this.State);
        }

        public object GetCurrentState(GetStateAction action)
        {
            if (action == GetStateAction.CloseWindow)
            {
                // Closing the window saves no state.
                return null;
            }

            // The latest autocomplete input is copied into the state before it is handed out for
            // storage.
            this.AutocompleteMarket.FillState(this.State);

            return this.State;
        }

        private bool CanExecuteSearch()
        {
            // Searching is disabled until the primary tags have been loaded.
            if (this.MarketsService.PrimaryTags.IsEmpty())
            {
                return false;
            }

            // The mask needs more than one character and must not be all whitespace. "ab" and " a"
            // pass, while "a" and "  " do not.
            if (!string.IsNullOrWhiteSpace(this.AutocompleteMarket.SearchMask) && this.AutocompleteMarket.SearchMask.Length > 1)
            {
                return true;
            }

            var tag = this.AutocompleteMarket.GetSelectedTag();

            // Without a usable mask, a search needs a specific tag, meaning any tag other than all
            // tags.
            return tag != null && tag.TagId != AllTagsId;
        }
    }
}
