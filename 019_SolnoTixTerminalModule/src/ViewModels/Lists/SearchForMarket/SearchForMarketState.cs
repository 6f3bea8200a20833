/*
 * Holds the saved market search settings, serialized as XML under a root element named State, with
 * factories for the popular-markets and server-default starting states.
 */
using SolnoTix.Services.Settings;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace SolnoTix.TerminalModule.ViewModels.Lists.SearchForMarket
{
    [XmlRoot("State")]
    public class SearchForMarketState
    {
        public string SearchMask { get; set; }
        public int TagId { get; set; }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Cdf")]
        public bool ShowCdfMarket { get; set; }

        public bool ShowSpreadMarket { get; set; }
        public bool ShowOptionsMarket { get; set; }
        public OptionFilter? OptionFilter { get; set; }

        public bool NeedPopularSearch { get; set; }

        internal static SearchForMarketState CreatePopularMarkets(IServerSettings settings)
        {
            // All three market types are shown and TagId is the server's popular-market tag, or 0
            // (all markets) when that setting has no value; SearchMask stays null.
            return new SearchForMarketState
            {
                ShowCdfMarket = true,
                ShowOptionsMarket = true,
                ShowSpreadMarket = true,
                TagId = settings.PopularMarketTagId.GetValueOrDefault()
            };
        }

        internal static SearchForMarketState CreateDefaultState(IServerSettings settings)
        {
            // TagId keeps its default of 0, meaning all markets, while the market-type toggles
            // follow the server's market search settings.
            return new SearchForMarketState
            {
                ShowOptionsMarket = settings.MarketSearch.ShowOptions,
                ShowCdfMarket = settings.MarketSearch.ShowCfd,
                ShowSpreadMarket = settings.MarketSearch.ShowSpread,
            };
        }
    }
}
