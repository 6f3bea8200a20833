/*
 * Extends the watchlist state with search criteria: a text mask, a tag id, market-type toggles, an
 * optional option filter and a popular-search flag.
 */
namespace SolnoTix.TerminalModule.ViewModels.Lists.SearchForMarket
{
    using SolnoTix.Services.Settings;

    public class State : WatchlistState
    {
        public string SearchMask { get; set; }

        public int TagId { get; set; }

        public bool ShowCdfMarket { get; set; }
        
        public bool ShowSpreadMarket { get; set; }
        
        public bool ShowOptionsMarket { get; set; }

        public OptionFilter? OptionFilter { get; set; }

        public bool NeedPopularSearch { get; set; }

        /// <summary>
        /// Turns on all three market-type toggles and takes the popular tag from settings, using 0
        /// when it is null; the other search fields keep their defaults.
        /// </summary>
        internal static State CreatePopularMarkets(IServerSettings settings)
        {
            return new State
            {
                ShowCdfMarket = true,
                ShowOptionsMarket = true,
                ShowSpreadMarket = true,
                TagId = settings.PopularMarketTagId ?? 0
            };
        }
    }
}
