using System;
using SolnoTix;
using SolnoTix.Interfaces;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.Positions;
using Prism.Events;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Server.Clients;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    /// <summary>
    /// Edits the net position of a market, all its open positions taken together: the form shows
    /// their net amount, the side of the net and the amount-weighted open price.
    /// </summary>
    public class AmalgamatedPositionViewModel : PositionViewModel
    {
        private readonly ITradingCalculationsService _tradingCalculationsService;

        public AmalgamatedPositionViewModel(
            SolnoTix.Services.DataObjects.ApiMarketInformationDTO market,
            IDataFormatter dataFormatter,
            IEventAggregator eventAggregator,
            ITraderLocalizationRegistry localizationRegistry,
            Business.Storage.PropertyRegistry.IPropertyRegistry propertyRegistry,
            PriceDTO quote,
            bool isBuy,
            ITradingApiService tradingApiService,
            OrderFormSettings settings,
            AttachedOrders.IAttachedOrdersFactory attachedOrdersFactory,
            ITradingCalculationsService tradingCalculationsService,
            IPortfolioService portfolioService)
            : base(market, dataFormatter, eventAggregator, localizationRegistry, propertyRegistry, quote, isBuy, tradingApiService, settings,
                  attachedOrdersFactory, portfolioService)
        {
            _tradingCalculationsService = tradingCalculationsService;
        }

        /// <summary>
        /// Loads the position as the single-position form does, then replaces amount, side and
        /// price with those of all open positions of the position's market. Knockout forms keep
        /// the buy side and take the weighted knockout price.
        /// </summary>
        public override void Initialize(OpenPositionBase position, int? attachedOrderId, decimal? attachedOrderPrice)
        {
            base.Initialize(position, attachedOrderId, attachedOrderPrice);

            var amalgamated = _tradingCalculationsService.AmalgamatePositions(PortfolioService.GetOpenPositionByMarketId(position.MarketId), Market);

            Amount = Math.Abs(amalgamated.NetSum);
            if (Market.IsKnockout)
            {
                TriggerPrice = amalgamated.KnockoutOpenPrice;
            }
            else
            {
                IsBuy = amalgamated.NetSum > 0;
                TriggerPrice = amalgamated.OpenPrice;
            }
        }
    }
}
