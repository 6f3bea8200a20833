/*
 * Abstract base for trade messages. It copies the market id, name and product type from the
 * market, and the side, ticket id and amount from a standard or DMA order. It also marks the
 * message as a confirmation.
 */
using SolnoTix;
using SolnoTix.Enums;
using System;
using SolnoTix.Interfaces;

namespace SolnoTix.Services.Notifications.Messages
{
    public abstract class TradeMessage : Message
    {
        internal const string AmountKey = "TradeMessage_Amount";
        internal const string MarketKey = "TradeMessagee_Market";
		internal const string BuyKey = "TradeMessage_Buy";
		internal const string SellKey = "TradeMessage_Sell";

        /// <summary>
        /// Each concrete message supplies the localization key of its own title.
        /// </summary>
        internal abstract string MessageTitleKey { get; }

		public decimal Amount { set; get; }
		public string TicketId { set; get; }
		public string MarketName { set; get; }
		public int MarketId { set; get; }
		public ProductType ProductType { set; get; }
		public bool IsBuy { set; get; }

		/// <summary>
		/// Leaves Type and every trade field at their defaults; only the Date set by Message's
		/// constructor is filled.
		/// </summary>
		protected TradeMessage() { }
		protected TradeMessage(IMarket market)
		{
            // Both order-based constructors chain here, so a null market always throws before any
            // trade field is set.
            if (market == null)
                throw new ArgumentNullException(nameof(market));

            Type = ActivityMessageType.Confirmation;
			MarketId = market.MarketId;
			MarketName = market.Name;
			ProductType = market.ProductType;
		}
        protected TradeMessage(IBasicOrderDetails order, IMarket market) : this(market)
        {
			IsBuy = order.IsBuy;
            TicketId = order.TicketId;
            Amount = order.Amount;
        }
        protected TradeMessage(IBasicDmaOrderDetails order, SolnoTix.Services.DataObjects.ApiMarketInformationDTO market) : this(market)
        {
            IsBuy = order.IsBuy;
            // For DMA orders, the client order id is stored as TicketId.
            TicketId = order.ClientOrderId;
            Amount = order.Amount;
        }
    }
}
