/*
 * Describes a DMA order execution report. Order status, side, order type and time in force are
 * stored as strings in private members that carry the public wire names. The public enum
 * properties convert through EnumExtensions on every get and set and are not serialized
 * themselves. Quantities, prices, expiry and the transaction time are plain serialized members.
 */
using System;
using System.Runtime.Serialization;
using SolnoTix.Services.Enums;
using SolnoTix.Enums;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class DmaOrderDTO
    {
        [DataMember]
        public int TradingAccountId { get; set; }

        [DataMember]
        public string ClientOrderId { get; set; }

        [DataMember]
        public string OrderId { get; set; }

        /// <summary>
        /// Serialized under the name OrderStatus; the OrderStatus property below has no DataMember,
        /// so only this string goes over the wire.
        /// </summary>
        [DataMember(Name = "OrderStatus")]
        private string _orderStatus { get; set; }

        /// <summary>
        /// Converts on every access instead of caching, so the string stays the only stored value.
        /// </summary>
        public DmaOrderStatus OrderStatus
        {
            get { return EnumExtensions.FromDmaOrderStatus(_orderStatus); }
            set { _orderStatus = value.ToDmaOrderStatus(); }
        }

        [DataMember]
        public string ExecType { get; set; }

        [DataMember]
        public int OrderRejectReason { get; set; }

        [DataMember]
        public int MarketId { get; set; }

        [DataMember]
        public string Symbol { get; set; }

        /// <summary>
        /// The same string-backed pattern as the order status, used here for the buy or sell side.
        /// </summary>
        [DataMember(Name = "BuySell")]
        private string _buySell { get; set; }

        public OrderDirection BuySell
        {
            get { return EnumExtensions.FromDmaBuySell(_buySell); }
            set { _buySell = value.ToDmaBuySell(); }
        }

        /// <summary>
        /// The same string-backed pattern, holding the order type.
        /// </summary>
        [DataMember(Name = "OrderType")]
        private string _orderType { get; set; }

        public OrderType OrderType
        {
            get { return EnumExtensions.FromDmaOrderType(_orderType); }
            set { _orderType = value.ToDmaOrderType(); }
        }

        [DataMember]
        public decimal OrderQty { get; set; }

        [DataMember]
        public decimal? Price { get; set; }

        [DataMember]
        public decimal? StopPrice { get; set; }

        /// <summary>
        /// The same string-backed pattern, holding the time in force.
        /// </summary>
        [DataMember(Name = "TimeInForce")]
        private string _timeInForce { get; set; }

        public OrderApplicability TimeInForce
        {
            get { return EnumExtensions.FromDmaTimeInForce(_timeInForce); }
            // The setter uses ToTimeInForce and the getter FromDmaTimeInForce; a value survives a
            // set followed by a get only if this pair round-trips.
            set { _timeInForce = value.ToTimeInForce(); }
        }

        /// <summary>
        /// This member and ExpireTimeMs are both nullable and are set independently of each other.
        /// </summary>
        [DataMember]
        public DateTime? ExpireDateTime { get; set; }
        
        [DataMember]
        public long? ExpireTimeMs { get; set; }

        [DataMember]
        public decimal LastQty { get; set; }

        [DataMember]
        public decimal LastPrice { get; set; }

        [DataMember]
        public decimal AveragePrice { get; set; }

        [DataMember]
        public decimal CumulativeQty { get; set; }

        [DataMember]
        public decimal LeavesQty { get; set; }

        [DataMember]
        public string Text { get; set; }

        [DataMember]
        public DateTime TransactionDateTime { get; set; }
    }
}
