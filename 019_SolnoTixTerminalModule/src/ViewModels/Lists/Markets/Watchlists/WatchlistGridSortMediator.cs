/*
 * Turns a watchlist grid's sort-column path into a comparison of two items' market fields, then
 * passes it with the sort direction to the base mediator's GetNeedSort overload. The constructor
 * registers the path constants as SortablePaths, and the override switches on the same constants,
 * so a sortable column needs both.
 */
using System;
using System.ComponentModel;
using SolnoTix.TerminalModule.Business.Instruments;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Markets.Watchlists
{
    public class WatchlistGridSortMediator : GridSortMediator<InstrumentViewModel> {
        /// <summary>
        /// The string switch in GetNeedSort matches paths exactly and case-sensitively, so each
        /// path must equal the path the grid reports.
        /// </summary>
        public const string BidSearchSortPath = "Data.MarketPrice.Bid";
        public const string OfferSearchSortPath = "Data.MarketPrice.Offer";
        public const string SpreadSearchSortPath = "Data.MarketPrice.Spread";
        public const string MarketStatusSearchSortPath = "Data.MarketStatus";
        public const string ChangeSearchSortPath = "Data.MarketPrice.Change";
        public const string ChangePercentageSearchSortPath = "Data.MarketPrice.ChangePercentage";
        public const string TickDateSearchSortPath = "Data.MarketPrice.TickDate";
        public const string LowSearchSortPath = "Data.MarketPrice.Low";
        public const string HighSearchSortPath = "Data.MarketPrice.High";
        public const string DeltaSearchSortPath = "Data.MarketPrice.Delta";
        public const string VolatilitySearchSortPath = "Data.MarketPrice.Volatility";

        public WatchlistGridSortMediator(ISortableListView grid, IEventAggregator eventAggregator) : base(grid, eventAggregator) {
            SortablePaths = new[] {BidSearchSortPath, MarketStatusSearchSortPath, OfferSearchSortPath, SpreadSearchSortPath,
                ChangeSearchSortPath, ChangePercentageSearchSortPath, TickDateSearchSortPath, LowSearchSortPath, HighSearchSortPath,
                DeltaSearchSortPath, VolatilitySearchSortPath };
        }

        /// <summary>
        /// Each case builds a comparer that follows the CompareTo sign convention. The direction
        /// passes through unchanged, so the base overload decides how descending order applies.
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
                    // Ordinal comparison orders by character code and ignores culture, so "Closed"
                    // sorts before "closed" and any uppercase status comes ahead of a lowercase
                    // one.
                    return GetNeedSort(sortDirection, (f, s) => String.Compare(f.MarketStatusName, s.MarketStatusName, StringComparison.Ordinal));
                case SpreadSearchSortPath:
                    return GetNeedSort(sortDirection, (f, s) => f.MarketPrice.Spread.CompareTo(s.MarketPrice.Spread));
                case ChangeSearchSortPath:
                    // Change, ChangePercentage, Delta and Volatility use CompareNullableDecimal
                    // instead of CompareTo, so that helper sets their ordering, including for
                    // missing values.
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
            }
            // An unlisted path never reaches a comparer and reports false. This includes null,
            // since a string switch matches no case for it.
            return false;
        }
    }
}
