/*
 * Gets a market price either directly or through a callback, and gets its status summary.
 */
using System;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.Interfaces
{
	public interface IPriceProvider
	{
		PriceDTO GetPrice(int marketId);

		void GetPrice(int marketId, Action<PriceDTO> onPrice);

		MarketStatusSummary GetStatusSummary(int marketId);
	}
}
