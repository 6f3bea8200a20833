/*
 * Builds the trade history for an account. It fetches history for the active trading account and
 * merges closed trades with supplemental open orders. For advisor sessions it narrows the result
 * to the selected managed account. It then looks up markets and groups each closing order with its
 * opening orders, skipping openings that are already grouped.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using IxneDor.Collections;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.TradingAdvisor;

namespace SolnoTix.Services.TradingHistory
{
	public class TradingHistoryService : ITradingHistoryService
	{
		private readonly ISession _session;
		private readonly ITradingApiService _tradingApiService;
		private readonly ITradingAdvisorService _tradingAdvisorService;
		private readonly IMarketsService _marketsService;

		public TradingHistoryService(ISession session, ITradingApiService tradingApiService, ITradingAdvisorService tradingAdvisorService, IMarketsService marketsService)
		{
			_session = session;
			_tradingApiService = tradingApiService;
			_tradingAdvisorService = tradingAdvisorService;
			_marketsService = marketsService;
		}

		public async Task<List<TradeHistory>> GetTradingHistory(TradingAccount selectedAccount, int maxRequestCount)
		{
			// The request always uses the active session account. The selected account is applied
			// afterwards, by filtering.
			var response = await _tradingApiService.ListTradeHistory(_session.ActiveTradingAccount?.TradingAccountId, maxRequestCount);

			var allOrders = GetAllOrders(response);

			allOrders = FilterByTradingAccount(allOrders, selectedAccount);

			return await FillOrderHistory(allOrders);
		}

		protected ApiTradeHistoryDTO[] GetAllOrders(ListTradeHistoryResponseDTO response)
		{
			// Closed history comes first, followed by the supplemental open orders.
			return response.TradeHistory.Concat(response.SupplementalOpenOrders).ToArray();
		}

		protected ApiTradeHistoryDTO[] FilterByTradingAccount(ApiTradeHistoryDTO[] orders, TradingAccount account)
		{
			// This is a reference comparison. Only the exact MasterTradingAccount instance returns
			// every order, while another object with the same id goes through the filtered path.
			if (!_session.IsTradingAdvisorAccount || account == _tradingAdvisorService.MasterTradingAccount)
			{
				return orders;
			}

			foreach (var order in orders)
			{
				foreach (var managedOrder in order.ManagedTrades)
				{
					// Each managed trade is updated from its parent order before it takes the
					// parent's place in the result.
					managedOrder.Update(order);
				}
			}

			// The result holds managed trades rather than parent orders. The cast throws if a
			// managed trade is not an ApiTradeHistoryDTO.
			return orders.SelectMany(o => o.ManagedTrades).Where(m => m.TradingAccountId == account.TradingAccountId).Cast<ApiTradeHistoryDTO>().ToArray();

		}

		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
		protected async Task<List<TradeHistory>> FillOrderHistory(ApiTradeHistoryDTO[] allOrders)
		{
			var result = new List<TradeHistory>();

			// One lookup covers all market ids. An order whose market is missing gets a null
			// Market.
			var markets = await _marketsService.GetMarketsAsync(allOrders.Select(x => x.MarketId).ToArray());

			var flushList = new List<int>();
			// Sorting descending puts closing orders (true) first. Their openings therefore enter
			// flushList before any opening order is reached. For example, closing order 3 with
			// opening ids [1,2] yields one entry, and orders 1 and 2 are skipped later.
			foreach (var order in allOrders.OrderByDescending(x=>x.IsClosing))
			{
				// This also skips a closing order that appeared as an opening of an earlier
				// closing order.
				if (flushList.Contains(order.OrderId))
				{
					continue;
				}

				var tradeHistory = new TradeHistory
				{
					Market = markets.GetValueOrDefault(order.MarketId),
					Order = order,
					OpeningOrders = order.IsClosing ? GetAllOrdersExceptCurrent(allOrders, order) : new List<ApiTradeHistoryDTO>(),
				};

				flushList.AddRange(tradeHistory.OpeningOrders.Select(x => x.OrderId));

				result.Add(tradeHistory);
			}
			return result;
		}

		private static List<ApiTradeHistoryDTO> GetAllOrdersExceptCurrent(ApiTradeHistoryDTO[] orders, ApiTradeHistoryDTO currentOrder)
		{

			// Drops the order's own id and any ids not found in the list. A duplicated id shows up
			// twice.
			return currentOrder.OpeningOrderIds.Where(orderId => orderId != currentOrder.OrderId).
				Select(orderId => orders.FirstOrDefault(order => order.OrderId == orderId)).
				Where(order => order != null).
				ToList();
		}
	}
}
