/*
 * Pairs one history order with its market information. For a closing order it also holds the
 * opening orders it closed, a list that starts empty.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SolnoTix.Services.DataObjects;

namespace SolnoTix.Services.TradingHistory
{
	public class TradeHistory
	{
		public TradeHistory()
		{
			OpeningOrders = new List<ApiTradeHistoryDTO>();
		}

		public ApiMarketInformationDTO Market { get; set; }
		public ApiTradeHistoryDTO Order { get; set; }

		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		public List<ApiTradeHistoryDTO> OpeningOrders { get; set; }
	}
}
