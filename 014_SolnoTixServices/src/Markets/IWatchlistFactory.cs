/*
 * Provides the system watchlists and flags for crypto and all-market lists.
 */
namespace SolnoTix.Services.Markets
{
	public interface IWatchlistFactory
	{
		Watchlist[] GetSystemWatchlists();
		bool HasCryptoMarketsWatchlist { get; }
		bool HasAllMarketsWatchlist { get; }
		void Clear();
	}
}
