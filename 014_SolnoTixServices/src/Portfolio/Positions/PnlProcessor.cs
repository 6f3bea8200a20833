/*
 * Keeps pip/point PnL of open positions current from price snapshots. The constructor subscribes
 * to the snapshot event. Each snapshot is merged into PriceCache, and Compute then runs for every
 * listed position whose market appears in that snapshot. Subclasses supply InitPosition for newly
 * added positions and may extend Compute. Dispose unsubscribes, drops the position collection and
 * empties the cache.
 */
using SolnoTix;
using SolnoTix.Services.DataObjects;
using Prism.Events;
using System;
using System.Collections.Generic;
using SolnoTix.Services.Events;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.Portfolio.Positions
{
    public abstract class PnlProcessor : IPnlProcessor
    {
        protected IMoneyService MoneyService { get; }
        protected ITradingCalculationsService CalculationsService { get; }

        protected IOpenPositionCollection Positions { get; private set; }
        protected IEventAggregator EventAggregator { get; }

        /// <summary>
        /// Keyed by market id, this holds the latest price seen for each market across snapshots,
        /// so subclasses can price a new position before the next snapshot arrives.
        /// </summary>
        internal readonly Dictionary<int, PriceDTO> PriceCache = new Dictionary<int, PriceDTO>();

        protected PnlProcessor(IEventAggregator eventAggregator, IMoneyService moneyService, IOpenPositionCollection positions, ITradingCalculationsService calculationsService)
        {
            Positions = positions;
            MoneyService = moneyService;
            CalculationsService = calculationsService;
            EventAggregator = eventAggregator;
            EventAggregator.GetEvent<PricesSnapshotChangedEvent>().Subscribe(OnPricesSnapshotChanged);
        }

        private void OnPricesSnapshotChanged(Dictionary<int, PriceDTO> prices)
        {
            foreach (var dto in prices)
            {
                // This merges rather than replaces, so a market missing from this snapshot keeps
                // its earlier price.
                PriceCache[dto.Key] = dto.Value;
            }

            // Positions is null after Dispose; prices are still cached, but nothing is computed.
            if (Positions == null)
            {
                return;
            }
            foreach (var position in Positions.ListAll())
            {
                PriceDTO priceDto;
                // The lookup uses this snapshot, not the cache, so only positions whose market
                // changed are recomputed.
                if (prices.TryGetValue(position.MarketId, out priceDto))
                {
                    Compute(position, priceDto);
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }
            EventAggregator.GetEvent<PricesSnapshotChangedEvent>().Unsubscribe(OnPricesSnapshotChanged);
            Positions = null;
            PriceCache.Clear();
        }

        protected virtual void Compute(OpenPosition position, PriceDTO price)
        {
            // Managed positions are priced with their master's market price.
            ComputePipPointPnl(position, price);
            position.ManagedPositions.ForEach(
                (managedPosition) =>
                {
                    ComputePipPointPnl(managedPosition, price);
                });
        }

        private void ComputePipPointPnl(OpenPositionBase position, PriceDTO price)
        {
            var market = position.Market;
            if (market?.BetPer == null) { return; }

            // A buy closes at the bid and a sell at the offer.
            var closePrice = position.IsBuy ? price.Bid : price.Offer;
            var openPrice = position.TriggerPrice;
            var computePnl = position.IsBuy ? CalculationsService.ComputePipPointPnl(market, closePrice, openPrice)
                : CalculationsService.ComputePipPointPnl(market, openPrice, closePrice);
            // The result is expressed in the position's own currency id.
            position.PipPointPnl = MoneyService.Create(position.CurrencyId, computePnl);
        }

        public abstract void InitPosition(OpenPosition position);
    }
}
