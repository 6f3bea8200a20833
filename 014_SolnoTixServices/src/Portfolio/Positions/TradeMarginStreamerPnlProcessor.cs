/*
 * Takes margin and open trade equity for positions from streamed trade margin updates. Each update
 * is stored by order id under a lock and then applied to the matching position, if the collection
 * still holds it. InitPosition applies an already stored margin to a position added later.
 * SetMargin sets TradeMargin and then equity through UpdateOpenTradeEquity, which
 * ComputePnlProcessor also uses for its own values.
 */
using SolnoTix;
using SolnoTix.Services.DataObjects;
using Prism.Events;
using System.Collections.Generic;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Streaming.Events;

namespace SolnoTix.Services.Portfolio.Positions
{
    public class TradeMarginStreamerPnlProcessor : PnlProcessor
    {
        /// <summary>
        /// Holds the latest margin per order id; a newer update replaces an older one.
        /// </summary>
        internal readonly Dictionary<int, TradeMarginDTO> TradeMargins = new Dictionary<int, TradeMarginDTO>();
        private readonly ISession _session;

        public TradeMarginStreamerPnlProcessor(IEventAggregator eventAggregator, IMoneyService moneyFactory, IOpenPositionCollection positions, ITradingCalculationsService calculationsService, ISession session)
          : base(eventAggregator, moneyFactory, positions, calculationsService)
        {
            _session = session;
            // Updates are delivered on the UI thread. The dictionary is still locked because
            // InitPosition and Dispose may run from other callers.
            EventAggregator.GetEvent<TradeMarginChangedEvent>().Subscribe(OnTradeMarginChanged, ThreadOption.UIThread);
        }

        public override void InitPosition(OpenPosition position)
        {
           TradeMarginDTO value;
           lock (TradeMargins) {
                // With no stored margin, the position is left unchanged until an update for its
                // order arrives.
                if (!TradeMargins.TryGetValue(position.OrderId, out value)) { return; }
           }
            // Applied outside the lock, so position setters never run while the dictionary is
            // held.
            SetMargin(position, value);
        }

        protected virtual void SetMargin(OpenPositionBase position, TradeMarginDTO marginDTO)
        {
            position.TradeMargin = marginDTO;
            // The equity uses the converted currency id and value from the margin data.
            UpdateOpenTradeEquity(position, marginDTO.OTEConvertedCurrencyId, marginDTO.OTEConverted);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (!disposing)
            {
                return;
            }
            EventAggregator.GetEvent<TradeMarginChangedEvent>().Unsubscribe(OnTradeMarginChanged);
            lock (TradeMargins)
            {
                TradeMargins.Clear();
            }
           
        }

        private void OnTradeMarginChanged(TradeMarginDTO margin)
        {
            lock (TradeMargins) {
                TradeMargins[margin.OrderId] = margin;
            }

            // The null check covers the time after Dispose, when Positions has been dropped.
            var position = Positions?.Find(margin.OrderId);
            if (position != null) {
                SetMargin(position, margin);
            }
        }

        /// <summary>
        /// Shared by margin updates and by ComputePnlProcessor, which passes its own computed value
        /// and the position's currency id.
        /// </summary>
        protected void UpdateOpenTradeEquity(OpenPositionBase position, int currency, decimal value)
        {
            // With conversion on, the money service decides the currency from side and product
            // type; otherwise, or while the Market is not set, the given currency is used as is.
            position.OpenTradeEquity = _session.ServerSettings.EnableConversion && position.Market != null ? MoneyService.CheckCurrency(position.IsBuy, position.Market.ProductType,
                currency, value) : MoneyService.Create(currency, value);

        }
    }
}
