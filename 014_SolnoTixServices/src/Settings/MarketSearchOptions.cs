/*
 * Four flags choosing which market kinds and option filters a market search shows, settable only
 * inside this assembly.
 */
namespace SolnoTix.Services.Settings
{
    public class MarketSearchOptions
    {
        public bool ShowCfd { get; internal set; }
        public bool ShowOptions { get; internal set; }
        public bool ShowSpread { get; internal set; }
        public bool ShowOptionFilters { get; internal set; }
    }
}
