/*
 * Decides, for a market search grid, whether the rows need re-sorting under the active sort
 * column, and re-checks that whenever the portfolio changes. The constructor lists the column
 * paths the grid may sort by and subscribes to pending-order and open-position snapshot events on
 * the UI thread. Each of those handlers just calls CheckSorting. The GetNeedSort override maps a
 * sort path to a row comparator and a flag for whether only checked rows count, and hands both to
 * the base helper. OnUnload drops both subscriptions, using the same handler methods passed to
 * Subscribe, before calling the base unload.
 */
using System;
using System.ComponentModel;
using SolnoTix.Services;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Portfolio.Positions;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Markets.SearchForMarket
{
    public class SearchForMarketGridSortMediator : GridSortMediator<SearchForMarketRow>
    {
        #region Constants

        /// <summary>
        /// Each value is a property path on SearchForMarketRow. Price columns go through
        /// Data.MarketPrice, while the status and portfolio flag columns bind straight to row
        /// properties.
        /// </summary>
        public const string BidSearchSortPath = "Data.MarketPrice.BidModel.Price";
        public const string MarketStatusSearchSortPath = "MarketStatusName";
        public const string OfferSearchSortPath = "Data.MarketPrice.OfferModel.Price";
        public const string HasOpenedPositionsSearchSortPath = "HasOpenPositions";
        public const string HasPendingOrderSearchSortPath = "HasPendingOrders";
        public const string SpreadSearchSortPath = "Data.MarketPrice.Spread";
        public const string ChangeSearchSortPath = "Data.MarketPrice.Change";
        public const string ChangePercentageSearchSortPath = "Data.MarketPrice.ChangePercentage";
        public const string DeltaSearchSortPath = "Data.MarketPrice.Delta";
        public const string VolatilitySearchSortPath = "Data.MarketPrice.Volatility";

        #endregion


        public SearchForMarketGridSortMediator(ISortableListView grid, IEventAggregator eventAggregator)
            : base(grid, eventAggregator)
        {
            // A new sortable column must be added both here and as a case in GetNeedSort, which
            // returns false for any path it does not list.
            SortablePaths = new[]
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

            // Portfolio snapshot changes can alter the order and position columns, so both events
            // trigger a sort check, delivered on the UI thread.
            EventAggregator.GetEvent<PendingOrdersSnapshotChangedEvent>()
                           .Subscribe(OnPendingOrdersSnapshotChanged, ThreadOption.UIThread);
            EventAggregator.GetEvent<OpenPositionsSnapshotChangedEvent>()
                           .Subscribe(OnOpenPositionsSnapshotChanged, ThreadOption.UIThread);
        }

        #region Overrides

        /// <summary>
        /// Unsubscribes the same method groups that the constructor subscribed, so the handlers
        /// stop running once the grid is unloaded.
        /// </summary>
        public override void OnUnload()
        {
            EventAggregator.GetEvent<PendingOrdersSnapshotChangedEvent>()
                           .Unsubscribe(OnPendingOrdersSnapshotChanged);
            EventAggregator.GetEvent<OpenPositionsSnapshotChangedEvent>()
                           .Unsubscribe(OnOpenPositionsSnapshotChanged);

            base.OnUnload();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// The positions array is ignored; only the fact that something changed matters.
        /// </summary>
        private void OnOpenPositionsSnapshotChanged(OpenPosition[] positions)
        {
            CheckSorting();
        }

        private void OnPendingOrdersSnapshotChanged(PendingOrdersSnapshotChangedEventArgs args)
        {
            CheckSorting();
        }

        #endregion

        #region Sort

        /// <summary>
        /// Turns the onlyChecked flag into a row filter for the base overload. With false every row
        /// passes; with true only rows whose IsChecked is true pass. So an unchecked row is left
        /// out of a Bid check but still counts for HasOpenPositions.
        /// </summary>
        private bool GetNeedSort(ListSortDirection sortDirection, Func<SearchForMarketRow, SearchForMarketRow, int> getDiff, bool onlyChecked)
        {
            return GetNeedSort(sortDirection, getDiff, e => !onlyChecked || e.IsChecked);
        }

        protected override bool GetNeedSort(string path, ListSortDirection sortDirection)
        {
            switch (path)
            {
                case BidSearchSortPath:
                    // Price and status columns pass true, since unchecked rows have a null
                    // MarketStatusName and do not subscribe to prices.
                    return GetNeedSort(sortDirection, (f, s) => f.Data.MarketPrice.Bid.CompareTo(s.Data.MarketPrice.Bid), true);
                case OfferSearchSortPath:
                    return GetNeedSort(sortDirection, (f, s) => f.Data.MarketPrice.Offer.CompareTo(s.Data.MarketPrice.Offer), true);
                case ChangeSearchSortPath:
                    // Change, percentage, delta and volatility go through CompareNullableDecimal
                    // rather than CompareTo.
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
                    // Ordinal comparison, so status names order by character code, not by culture.
                    return GetNeedSort(sortDirection, (f, s) => String.Compare(f.MarketStatusName, s.MarketStatusName, StringComparison.Ordinal), true);
                case HasOpenedPositionsSearchSortPath:
                    // Portfolio flags are filled for every row, so all rows count; bool.CompareTo
                    // puts false before true.
                    return GetNeedSort(sortDirection, (f, s) => f.HasOpenPositions.CompareTo(s.HasOpenPositions), false);
                case HasPendingOrderSearchSortPath:
                    return GetNeedSort(sortDirection, (f, s) => f.HasPendingOrders.CompareTo(s.HasPendingOrders), false);
            }

            // Unknown paths never request a sort.
            return false;
        }

        #endregion

    }
}
