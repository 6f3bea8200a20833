/*
 * Builds the notification message for a position or pending order, choosing the knockout variant
 * when the order's market is a knockout market. Position methods use the market already attached
 * to the position and look it up by MarketId only when none is attached. Order methods always look
 * the market up. When no market is found every method returns null, so callers must handle a null
 * message. DMA orders get the plain message types whatever the market.
 */
using System;
using SolnoTix.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Portfolio.Positions;

namespace SolnoTix.Services.Portfolio.BuildMessages
{
    public class DefaultTradeMessageFactory : 
        ITradeMessageFactory
    {
        private readonly IMarketsService _marketsService;

        public DefaultTradeMessageFactory(IMarketsService marketsService)
        {
            _marketsService = marketsService;
        }

        public virtual Message CreateCloseTradeMessage(OpenPosition position, params Message[] acceptedMessages)
        {
            // Prefer the attached market so a lookup is needed only when the position carries
            // none.
            var market = position.Market ?? _marketsService.GetMarket(position.MarketId);

            if (market == null)
                return null;

            // The cast gives both branches of the conditional a common type.
            return (!market.IsKnockout)
                ? (Message)new CloseTradeMessage((IBasicOrderDetails)position, market)
                : new KnockoutCloseTradeMessage(position, market);
        }

        public virtual Message CreateNewTradeMessage(OpenPosition position, params Message[] acceptedMessages)
        {
            var market = position.Market ?? _marketsService.GetMarket(position.MarketId);

            if (market == null)
                return null;

            return (!market.IsKnockout)
                ? (Message)new NewTradeMessage(position, market)
                : new KnockoutNewTradeMessage(position, market);
        }

        public virtual Message CreateUpdateTradeMessage(OpenPosition position, params Message[] acceptedMessages)
        {
            var market = position.Market ?? _marketsService.GetMarket(position.MarketId);

            if (market == null)
                return null;

            return (!market.IsKnockout)
                ? (Message)new UpdateTradeMessage(position, market)
                : new KnockoutUpdateTradeMessage(position, market);
        }

        public Message CreateNewOrderMessage(PendingOrder order)
        {
            // Pending orders carry no market here, so it is always looked up by id.
            var market = _marketsService.GetMarket(order.MarketId);

            if (market == null)
                return null;

            return (!market.IsKnockout)
                ? (Message)new NewOrderMessage(order, market)
                : new KnockoutNewOrderMessage(order, market);
        }

        public Message CreateNewOrderMessage(DmaPendingOrder order)
        {
            var market = _marketsService.GetMarket(order.MarketId);

            // IsKnockout is not checked for DMA orders, so a knockout market still yields a
            // NewOrderMessage.
            return market != null
                ? (Message)new NewOrderMessage(order, market)
                : null;
        }

        public Message CreateUpdateOrderMessage(PendingOrder order)
        {
            var market = _marketsService.GetMarket(order.MarketId);

            if (market == null)
                return null;

            return (!market.IsKnockout)
                ? (Message)new UpdateOrderMessage(order, market)
                : new KnockoutUpdateOrderMessage(order, market);
        }

        public Message CreateUpdateOrderMessage(DmaPendingOrder order)
        {
            var market = _marketsService.GetMarket(order.MarketId);

            // Same rule as the DMA new-order case: the plain update message or null.
            return market != null
                ? (Message)new UpdateOrderMessage(order, market)
                : null;
        }

        /// <summary>
        /// Calls the overridable hook with true, then suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empty here; derived factories override it to release what they hold, calling this base.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
