/*
 * Market service for the tag list, search, single and batch lookup, chart selector markets and CFD
 * markets for one client account. GetMarket is synchronous and GetMarketAsync is its task form.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using SolnoTix.Enums;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Queues;

namespace SolnoTix.Services.Markets
{
	public interface IMarketsService
	{
		ApiPrimaryMarketTagDTO[] PrimaryTags { get; }
		Task<ApiMarketInformationDTO[]> SearchMarkets(FullSearchWithTagsParams searchParams);
		ApiMarketInformationDTO GetMarket(int marketId);
		Task<ApiMarketInformationDTO> GetMarketAsync(int marketId);
		/// <summary>
		/// The batch lookup returns a dictionary keyed by int; the attribute silences the nested
		/// generic warning on this signature.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
		Task<Dictionary<int, ApiMarketInformationDTO>> GetMarketsAsync(int[] marketIds);
		void Clear();
		bool HasAmountAccess(MarketUnderlyingType marketUnderlyingType);
		Task<ApiMarketDTO[]> GetMarketsForChartSelector();
		Task<ApiMarketInformationDTO[]> ListCfdMarkets(int clientAccountId);
	}
}
