/*
 * Shows the user's non-system watchlists as checkable items, pre-checked where a watchlist already
 * holds the given market. On submit it sends every listed watchlist's id and checked state to the
 * watchlist service for that market. Initialize must run before submit, because it sets the market
 * id and fills Items.
 */
namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using IxneDor.Interfaces.Localization;
    using SolnoTix.Interfaces;
    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Markets;
    using SolnoTix.Services.Performance;
    using SolnoTix.Services.Performance.Counters;
    using SolnoTix.UI.ViewModels;
    using global::Prism.Events;

    public class AddToWatchlistsViewModel : AdvancedAsyncDialogViewModel
    {
        #region Fields

        private readonly IWatchlistService _watchlistService;
        private Watchlist[] _watchLists;
        private int _marketId;
        private ObservableCollection<CheckableItemModel<int>> _items;
        /// <summary>
        /// Resource key for the dialog title; Initialize passes the market name along with it.
        /// </summary>
        internal const string TitleKey = "AddToWatchlistsView_Title";

        #endregion

        #region Properties

        public ObservableCollection<CheckableItemModel<int>> Items
        {
            get { return this._items; }
            set { this.Set(ref this._items, value); }
        }

        public override GALVENO.UI.Core.ViewType ViewType => Views.Docking.TerminalDialogViews.AddToWatchlists;

        #endregion

        #region Constructors

        public AddToWatchlistsViewModel(
            ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator,
            IWatchlistService watchlistService)
            : base(localizationRegistry, eventAggregator)
        {
            this.DialogWidth = this.DialogMinWidth;
            _watchlistService = watchlistService;

            // Wraps the submit command in a performance counter under the Actions type and the
            // AddMarketToWatchlist action.
            this.SubmitCommand
                .WithPerformance(PerformanceCounterType.Actions, EventActions.AddMarketToWatchlist)
                ;

        }

        #endregion

        #region Public Methods

        public void Initialize(IMarket market)
        {
            // System watchlists are filtered out here, so they are never listed and never sent in
            // an update.
            _watchLists = _watchlistService.GetWatchlists().Where(e => !e.IsSystem).ToArray();
            _marketId = market.MarketId;
            this.Title = this.GetString(TitleKey, market.Name);

            // Items follow DisplayOrder. A watchlist is pre-checked when any of its entries has
            // this market's id, so for market 42 a watchlist containing market 42 starts checked.
            var items = _watchLists.OrderBy(o => o.DisplayOrder).Select(o => new CheckableItemModel<int>(o.Name, o.Id)
            {
                IsChecked = o.Items.Any(i => i.MarketId == _marketId)
            });
            this.Items = new ObservableCollection<CheckableItemModel<int>>(items);
        }

        protected override async Task OnSubmitCommand()
        {
            // Unchecked watchlists are sent too, as (id, false), so one call carries both
            // additions and removals. DialogResult is set only after the update completes, and
            // stays unset if the call throws.
            await this._watchlistService.UpdateMarketWatchlists(Items.Select(e => new Tuple<int, bool>(e.Value, e.IsChecked)).ToArray(), _marketId);
            this.DialogResult = true;
        }

        #endregion

    }
}
