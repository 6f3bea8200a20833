/*
 * Pub-sub event carrying which system watchlist has just been loaded.
 */
using GALVENO.Services.CiPrism;

namespace SolnoTix.Services.Markets
{
    public class SystemWatchlistLoadedEvent : CiPubSubEvent<SystemWatchlist>
    {
    }
}
