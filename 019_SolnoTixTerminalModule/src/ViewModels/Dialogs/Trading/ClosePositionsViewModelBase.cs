/*
 * Base for dialogs that close open positions: each subclass supplies the positions and the origin.
 * On submit the positions are grouped by market, direction and knockout level, and each group gets
 * one closing trade in the opposite direction. All trades run together, and the base is told how
 * many results to expect. Each response or error is passed to the base handlers.
 */
namespace SolnoTix.TerminalModule.ViewModels.Dialogs.Trading
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using IxneDor.Interfaces.Localization;
    using IxneDor.Tasks;
    using SolnoTix;
    using SolnoTix.Enums;
    using SolnoTix.Services.DataObjects.Requests;
    using SolnoTix.Services.Interfaces;
    using SolnoTix.Services.Markets;
    using SolnoTix.Services.Portfolio;
    using SolnoTix.Services.Portfolio.Positions;
    using SolnoTix.Services.Server.Clients;
    using SolnoTix.TerminalModule.Business.Notifications;
    using SolnoTix.TerminalModule.Business.Queues.Requests;
    using SolnoTix.TerminalModule.ViewModels.Helpers;
    using global::Prism.Events;

    public abstract class ClosePositionsViewModelBase : DealerConfirmationViewModel
    {
        private readonly ITradingApiService _tradingApiService;

        protected abstract IEnumerable<OpenPosition> GetPositionsToClose();
        protected abstract SolnoTix.Services.Origins.Origin Origin { get; }

        protected IPortfolioService PortfolioService { get; }

        protected IPriceProvider PriceProvider { get; }

        /// <summary>
        /// Yes and No labels are used for the submit and cancel buttons.
        /// </summary>
        protected override string SubmitTextKey => YesKey;

        protected override string CancelTextKey => NoKey;

        protected ClosePositionsViewModelBase(
            IPriceProvider priceProvider,
            IPortfolioService portfolioService,
            ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator,
            ITerminalMessageVisitor terminalMessageVisitor,
            IDealerActionTracker actionTracker,
            ITradingApiService tradingApiService,
            IMarketsService marketsService)
            : base(
                localizationRegistry,
                eventAggregator,
                terminalMessageVisitor,
                actionTracker,
                marketsService)
        {
            this.PriceProvider = priceProvider;
            PortfolioService = portfolioService;
            _tradingApiService = tradingApiService;
        }

        protected override Task OnSubmitCommand()
        {
            var positions = GetPositionsToClose().ToArray();
            // With nothing to close, the dialog closes at once with a true result and sends no
            // trade.
            if (positions.Length == 0)
            {
                DialogResult = true;
                return TaskHelper.CompletedTask;
            }

            var taskArray = GroupPositions(positions.Select(
                position => new PositionInfo
                    {
                        Amount = position.Amount,
                        IsBuy = position.Direction == OrderDirection.Buy,
                        MarketId = position.MarketId,
                        OrderId = position.OrderId,
                        KnockoutLevel = position.KnockoutLevel
                    }).ToArray())
                .Select(ClosePositionTask).ToArray();

            // The expected count is the number of groups, not the number of positions, because
            // each group sends exactly one trade.
            this.SetExpectedResultCount(taskArray.Length);

            return Task.WhenAll(taskArray);
        }

        private async Task ClosePositionTask(PositionInfo[] positionArray)
        {
            // The first position supplies the market and direction for the whole group;
            // GroupPositions made these equal across the group.
            var position = positionArray.First();
            var price = PriceProvider.GetPrice(position.MarketId);
            var market = this.MarketService.GetMarket(position.MarketId);
            // A market the service cannot find is treated as non-DMA.
            var isDMAMarket = market != null ? market.IsDMA : false;

            // One order closes the whole group: the quantity is the sum of the amounts and Close
            // lists every order id. For example, buys of 5 and 3 on market 7 become a single sell
            // of 8 that closes both.
            var order = new NewTradeOrderRequestDTO
                                       {
                                           AuditId = price.AuditId,
                                           AutoRollover = true,
                                           BidPrice = price.Bid,
                                           MarketId = position.MarketId,
                                           OfferPrice = price.Offer,
                                           Quantity = positionArray.Sum(p => p.Amount),
                                           Close = positionArray.Select(p => p.OrderId).ToArray(),
                                           OriginInfo = new SolnoTix.Services.Origins.OriginInfo(this.Origin),
                                           Direction = position.IsBuy ? OrderDirection.Sell : OrderDirection.Buy,
                                           IsDmaMarket = isDMAMarket
                                       };

            // The exception is caught per group and passed to OnSubmitError. One failed trade
            // therefore does not fault the Task.WhenAll, and the other groups still complete.
            try
            {
                var response = await _tradingApiService.Trade(order);
                OnCommandCompleted(order, response);
            }
            catch (Exception ex)
            {
                this.OnSubmitError(ex);
            }
        }

        /// <summary>
        /// Builds the cross product of the distinct markets, directions and knockout levels,
        /// filters the positions for each combination and drops empty groups. For example, (m1,
        /// buy), (m1, buy) and (m2, sell) give 2×2×1 = 4 combinations, of which two are non-empty:
        /// {both m1 buys} and {the m2 sell}.
        /// </summary>
        private static IEnumerable<PositionInfo[]> GroupPositions(PositionInfo[] positionInfoList)
        {
            var directions = positionInfoList.Select(p => p.IsBuy).Distinct().ToArray();
            var marketIds = positionInfoList.Select(p => p.MarketId).Distinct().ToArray();
            var koLevels = positionInfoList.Select(p => p.KnockoutLevel).Distinct().ToArray();


            return marketIds
                .SelectMany(marketId => directions, (marketId, direction) => new { marketId, direction })
                .SelectMany(a => koLevels, (a, koLevel) =>
                    positionInfoList.Where(position => position.MarketId == a.marketId && position.IsBuy == a.direction && position.KnockoutLevel == koLevel).ToArray())
                .Where(positionGroup => positionGroup.Length > 0)
                .ToArray();
        }
    }
}
