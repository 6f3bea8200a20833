/*
 * Data contract for one trade-history entry, which sorts itself into an opening, closing or
 * liquidation order from its own fields. Direction is exposed as an OrderDirection but is
 * serialized through the private string _direction, with the ToDirection and ToStringValue
 * extensions converting between the two. IsOpening and IsClosing compare OrderId with
 * OpeningOrderIds, and Type combines IsClosing with the Liquidation flag.
 */
using System;
using System.Runtime.Serialization;
using SolnoTix.TerminalModule.Business.Services.DataObjects.Enums;
using System.Linq;
using SolnoTix.Enums;
using SolnoTix.TerminalModule.Business.Services.DataObjects.Constants;

namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    [DataContract]
    public class ApiTradeHistoryDTO
    {
        [DataMember]
        public int OrderId { get; set; }

        /// <summary>
        /// The Id of the orders that opened the position.
        /// </summary>
        [DataMember]
        public int[] OpeningOrderIds { get; set; }

        [DataMember]
        public int MarketId { get; set; }

        [DataMember]
        public string MarketName { get; set; }

        /// <summary>
        /// The enum property itself is not a data member; reads and writes convert through the
        /// _direction string.
        /// </summary>
        public OrderDirection Direction
        {
            get { return _direction.ToDirection(); }
            set { _direction = value.ToStringValue(); }
        }

        /// <summary>
        /// Serialized under the name "Direction"; it starts as OrderDirections.Buy, so an entry
        /// built in code without a direction reads as a buy.
        /// </summary>
        [DataMember(Name = "Direction")]
        private string _direction = OrderDirections.Buy;

        [DataMember]
        public decimal OriginalQuantity { get; set; }

        [DataMember]
        public decimal Quantity { get; set; }

        [DataMember]
        public decimal Price { get; set; }

        [DataMember]
        public int TradingAccountId { get; set; }

        [DataMember]
        public string Currency { get; set; }

        [DataMember]
        public decimal? RealisedPnl { get; set; }

        [DataMember]
        public string RealisedPnlCurrency { get; set; }

        [DataMember]
        public DateTime LastChangedDateTimeUtc { get; set; }

        [DataMember]
        public DateTime ExecutedDateTimeUtc { get; set; }

        [DataMember]
        public string TradeReference { get; set; }

        [DataMember]
        public ManagedTradeHistoryDTO[] ManagedTrades { get; set; }

        [DataMember]
        public bool Liquidation { get; set; }

        public bool IsOpening
        {
            // True only when the single opening id is this order's own id, as with OrderId 7 and
            // [7]; an empty array gives false.
            get { return OpeningOrderIds.Length == 1 && OpeningOrderIds[0] == OrderId; }
        }

        public bool IsClosing
        {
            // True when any opening id differs from OrderId, so OrderId 9 with [7] is closing;
            // OrderId 7 with [7,7] is neither opening nor closing by these two checks.
            get { return OpeningOrderIds.Any(id => id != OrderId); }
        }

        public TradeHistoryOrderType Type
        {
            get
            {
                if (Liquidation) return TradeHistoryOrderType.Liquidation;
                // Liquidation takes priority over the id checks; anything not closing, including
                // an empty OpeningOrderIds, is reported as Opening.
                return IsClosing ? TradeHistoryOrderType.Closing : TradeHistoryOrderType.Opening;
            }
        }

        public ApiTradeHistoryDTO()
        {
            // Starts empty so the Is* checks can run on an instance built in code.
            OpeningOrderIds = new int[0];
        }

        public override string ToString()
        {
            return string.Format("#{0} {1}", OrderId, Direction);
        }
    }
}
