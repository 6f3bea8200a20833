/*
 * Market information store with async fetches by id, direct cache reads, updates from supplied
 * markets or ids, and clearing or refreshing.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SolnoTix.Services.DataObjects;

namespace SolnoTix.Services.Markets
{
	public interface ICachedMarketStore
	{
		Task<ApiMarketInformationDTO> GetMarket(int marketId);
		Task<ApiMarketInformationDTO[]> GetMarkets(int[] marketIds);
		IList<ApiMarketInformationDTO> UpdateMarkets(ApiMarketInformationDTO[] markets);
		ApiMarketInformationDTO[] GetFromCache(int[] marketIds);
		ApiMarketInformationDTO GetFromCache(int marketId);
		void Clear();
		void RefreshCache();
		Task UpdateMarkets(int[] marketIds);
	}
}
