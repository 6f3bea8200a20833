/*
 * Turns arrays of pending orders into row view models. It loads market information in one async
 * call and takes a price for each distinct market, then builds one view model per order and
 * applies its price. Normal orders are arranged so that attached orders sit under their parent
 * row. DMA orders come back as a flat list in input order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IxneDor.Collections;
using GALVENO.Services;
using SolnoTix.Interfaces;
using GALVENO.UI.ViewModels.Panels;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Portfolio;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.Services.Portfolio.PendingOrders;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Orders
{
    public class PendingOrdersFactory : IPendingOrdersFactory
    {
        private readonly ITradingService _tradingService;
        private readonly ISession _session;
        private readonly IDataFormatter _dataFormatter;
        private readonly ITraderLocalizationRegistry _localizationRegistry;
        private readonly IPortfolioService _portfolioService;
		private readonly IMarketsService _marketsService;
        private readonly IPropertyRegistry _propertyRegistry;
		private readonly IPriceProvider _priceProvider;

		public PendingOrdersFactory(ISession session, IMarketsService marketsService, ITradingService tradingService, IPortfolioService portfolioService, 
                                    ITraderLocalizationRegistry localizationRegistry, IDataFormatter dataFormatter, 
                                    IPropertyRegistry propertyRegistry, IPriceProvider priceProvider)
		{
			_session = session;
			_marketsService = marketsService;
			_tradingService = tradingService;
			_portfolioService = portfolioService;
			_localizationRegistry = localizationRegistry;
			_dataFormatter = dataFormatter;
            _propertyRegistry = propertyRegistry;
			_priceProvider = priceProvider;
		}

		public async Task<IEnumerable<PendingOrderViewModelBase>> Build(PendingOrder[] orders, GridModel grid)
		{
            // Distinct keeps ToDictionary below from throwing on repeated market ids. An empty
            // array yields an empty result.
            var marketIds = orders.Select(order => order.MarketId).Distinct().ToArray();

			var markets = await _marketsService.GetMarketsAsync(marketIds);
		    var prices = marketIds.ToDictionary(id => id, id => _priceProvider.GetPrice(id));
					 
            var viewModels = new List<PendingOrderViewModelBase>();
            // OrderBy is stable and sorts false before true, so top-level orders come first in
            // their original order. Each parent row is therefore already in the list when its
            // attached orders are reached.
            foreach (var order in orders.OrderBy(p => p.ParentOrderId.HasValue))
            {
                var isAttachedOrder = order.ParentOrderId.HasValue;
                var parentOrder = isAttachedOrder ? _portfolioService.GetOrder(order.ParentOrderId.Value) : null;
                // Falls back to a locally built market when the service returned none for the id.
                var market = markets.GetOrCreate(order.MarketId, CreateDefaultMarket);
                
                var model = new PendingOrderViewModel(_session, _tradingService, market, _localizationRegistry, _dataFormatter, grid, _propertyRegistry);
                // Price is assigned after Update, so the close and distance that the Price setter
                // computes read the side, rate and knockout values that Update left in place.
                model.Update(order, parentOrder);
                if (prices.ContainsKey(market.MarketId))
                {
                    model.Price = prices[market.MarketId];
                }
				
				// Only top-level rows are searched. An attached order whose parent is missing, or
				// whose parent is itself attached, is therefore added as its own top-level row.
				var root = isAttachedOrder && model.ParentId.HasValue
                    ? viewModels.OfType<PendingOrderViewModel>().FirstOrDefault(e => e.OrderId == model.ParentId.Value)
					: null;

				if (root == null)
				{
					viewModels.Add(model);    
				}
				else
				{
					root.AttachedOrders.Add(model);
				}
			}
            
            return viewModels;
		}

		/// <summary>
		/// DMA orders have no parent handling, so every order becomes a top-level row in input
		/// order.
		/// </summary>
		public async Task<IEnumerable<PendingOrderViewModelBase>> Build(DmaPendingOrder[] dmaOrders, GridModel grid)
		{
			var marketIds = dmaOrders.Select(order => order.MarketId).Distinct().ToArray();

			var markets = await _marketsService.GetMarketsAsync(marketIds);
			var prices = marketIds.ToDictionary(id => id, id => _priceProvider.GetPrice(id));

			var viewModels = new List<PendingOrderViewModelBase>();
			foreach (var order in dmaOrders)
			{
			    var market = markets.GetOrCreate(order.MarketId, CreateDefaultMarket);
				var model = new DmaPendingOrderViewModel(_tradingService, market, _localizationRegistry, _dataFormatter, grid, _propertyRegistry);
				model.Update(order);

				if (prices.ContainsKey(market.MarketId))
				{
					model.Price = prices[market.MarketId];
				}

				viewModels.Add(model);
			}

			return viewModels;
		}

        /// <summary>
        /// Market info for ids the markets service did not return: empty names, 5 price decimal
        /// places, a point factor divisor of 100, and bet and quantity factors of 1, so price and
        /// amount formatting still works.
        /// </summary>
        private ApiMarketInformationDTO CreateDefaultMarket(int marketId)
		{
			var oneValue = 1;
            return new ApiMarketInformationDTO
            {
                MarketId = marketId,
                MobileShortName = string.Empty,
                Name = string.Empty,
                PointFactorDivisor = 100,
                BetPer = oneValue,
                PriceDecimalPlaces = 5,
                QuantityConversionFactor = oneValue
            };
        }
    }
}
