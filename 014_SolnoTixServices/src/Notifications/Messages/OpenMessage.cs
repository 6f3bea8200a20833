/*
 * Abstract base for messages about opening or changing positions and orders. It adds the trigger
 * price as OpenRate, the market's price decimal places and FX flag, and the guaranteed and
 * trailing flags, all as XML attributes.
 */
using SolnoTix;

using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Portfolio.PendingOrders;

using System.Xml.Serialization;
using SolnoTix.Interfaces;

namespace SolnoTix.Services.Notifications.Messages
{
    public abstract class OpenMessage : TradeMessage
    {
	    internal const string GuaranteedStopOrderKey = "Chart_Balloons_GuaranteedStop";

		[XmlAttribute]
        public decimal OpenRate { get; set; }

        [XmlAttribute]
        public int PriceDecimalPlaces { get; set; }

        [XmlAttribute]
        public bool IsFxMarket { get; set; }

        [XmlAttribute]
        public bool IsGuaranteedOrder { get; set; }

        [XmlAttribute]
        public bool IsTrailingOrder { get; set; }

        protected OpenMessage() { }

        /// <summary>
        /// The cast selects the IBasicOrderDetails overload; without it, the call would bind back
        /// to this same constructor. The flags are set afterwards because only this path has a
        /// PendingOrder, so the position and DMA paths leave both flags false.
        /// </summary>
        protected OpenMessage(PendingOrder order, ApiMarketInformationDTO market)
            : this(order: (IBasicOrderDetails)order, market: market)
        {
            IsGuaranteedOrder = order.Guaranteed;
            IsTrailingOrder = order.IsTrailing;
        }

        protected OpenMessage(IBasicOrderDetails order, ApiMarketInformationDTO market)
            : base(order, market) 
        {
            // OpenRate is the order's trigger price, and ProductType is set again from the market
            // after TradeMessage has already set it.
            OpenRate = order.TriggerPrice;
            PriceDecimalPlaces = market.PriceDecimalPlaces;
            IsFxMarket = market.IsFxMarket;
            ProductType = market.ProductType;
        }

        protected OpenMessage(IBasicDmaOrderDetails order, ApiMarketInformationDTO market)
            : base(order, market)
        {
            OpenRate = order.TriggerPrice;
            PriceDecimalPlaces = market.PriceDecimalPlaces;
            IsFxMarket = market.IsFxMarket;
            ProductType = market.ProductType;
        }
    }
}
