/*
 * Works out open trade equity locally from cached prices instead of taking it from streamed margin
 * data. It extends the margin-streaming processor: margin updates still arrive through SetMargin,
 * but they only set TradeMargin. Each price snapshot first runs the base pip/point computation. It
 * then runs this class's PnL computation for the position and for each managed position.
 * InitPosition computes at once when a price for the position's market is already cached.
 */
using SolnoTix;
using SolnoTix.Services.DataObjects;
using Prism.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.Portfolio.Positions
{
    public class ComputePnlProcessor : TradeMarginStreamerPnlProcessor
    {
        public ComputePnlProcessor(IEventAggregator eventAggregator, IMoneyService moneyFactory, IOpenPositionCollection positions, ITradingCalculationsService calculationsService, ISession session)
            : base(eventAggregator, moneyFactory, positions, calculationsService, session)
        {

        }

        public override void InitPosition(OpenPosition position)
        {
            base.InitPosition(position);
            PriceDTO priceDto;
            // The cache holds the last snapshot price per market, so a position added after that
            // snapshot gets a PnL at once rather than at the next tick.
            if (PriceCache.TryGetValue(position.MarketId, out priceDto))
            {
                Compute(position, priceDto);
            }
        }

        protected override void Compute(OpenPosition position, PriceDTO price)
        {
            base.Compute(position, price);

            ComputePnl(position, price);
            position.ManagedPositions.ForEach(
                (e) =>
                {
                    ComputePnl(e, price);
                });
        }

        protected override void SetMargin(OpenPositionBase position, TradeMarginDTO marginDTO)
        {
            // Unlike the base, this does not set OpenTradeEquity from the margin data, so the
            // locally computed value is not overwritten.
            position.TradeMargin = marginDTO;
        }

        private void ComputePnl(OpenPositionBase position, PriceDTO price)
        {
            var market = position.Market;
            if (market?.BetPer == null) { return; }

            var closePrice = position.IsBuy ? price.Bid : price.Offer;

            var openPrice = position.TriggerPrice;
            // The arguments swap by side: buys pass (close, open) and sells pass (open, close), so
            // a price rise gives a gain for a buy and a loss for a sell.
            var computePnl = position.IsBuy ? CalculationsService.ComputePnl(market, closePrice, openPrice, position.Amount)
                : CalculationsService.ComputePnl(market, openPrice, closePrice, position.Amount);
            UpdateOpenTradeEquity(position, position.CurrencyId, computePnl);
        }
    }
}
