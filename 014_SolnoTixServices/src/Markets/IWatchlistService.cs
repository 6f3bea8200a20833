/*
 * Runnable watchlist store with async add, rename, item removal, save and delete. Add yields an
 * int, and UpdateMarketWatchlists takes int-bool pairs for one market id.
 */
using System.Threading.Tasks;
using IxneDor.Interfaces;

namespace SolnoTix.Services.Markets
{
	public interface IWatchlistService : IRunnable
	{
		Watchlist[] GetWatchlists();
		Task<int> Add(Watchlist watchlist);
		Task Rename(Watchlist watchlist, string displayName);
		Task RemoveItem(Watchlist watchlist, int marketId);
		Task UpdateMarketWatchlists(System.Tuple<int, bool>[] watchlist, int marketId);
		Task Save(Watchlist watchlist);
		Task Delete(int watchlistId);
	}

	/// <summary>
	/// System list kinds, numbered 0 to 2.
	/// </summary>
	public enum SystemWatchlist
	{
		PopularMarkets,
		CryptoMarkets,
		AllMarkets,
	}
}
