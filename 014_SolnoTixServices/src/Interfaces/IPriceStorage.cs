/*
 * Stores prices and returns them one at a time by market id or as a dictionary keyed by int.
 */
using System.Collections.Generic;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.Interfaces
{
	public interface IPriceStorage
	{
		void SetPrice(PriceDTO priceDto);

		Dictionary<int, PriceDTO> GetPrices();

		PriceDTO GetPrice(int marketId);
	}
}
