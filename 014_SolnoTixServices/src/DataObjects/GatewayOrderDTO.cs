/*
 * Describes an order as exchanged with the gateway, including attached if-done pairs and a
 * one-cancels-other order. Direction travels as a string, and status and type travel as integers
 * named StatusId and TypeId. The public Direction, Status and Type properties convert to and from
 * these private serialized members, so callers work with enums while the wire format stays as it
 * is.
 */
using SolnoTix.Enums;
using SolnoTix.Services.DataObjects.Constants;
using SolnoTix.Services.Enums;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class GatewayOrderDTO
    {
        [DataMember]
        public int OrderId { get; set; }
        [DataMember]
        public int MarketId { get; set; }
        public OrderDirection Direction
        {
            get { return _direction.ToDirection(); }
            set { _direction = value.ToStringValue(); }
        }
        /// <summary>
        /// Starts as the buy value, so Direction reads as a buy until it is set.
        /// </summary>
        [DataMember(Name = "Direction")]
        private string _direction = OrderDirections.Buy;
        [DataMember]
        public decimal Quantity { get; set; }
        [DataMember]
        public decimal? TriggerPrice { get; set; }
        [DataMember]
        public decimal TradingAccountId { get; set; }
        [DataMember]
        public int CurrencyId { get; set; }
        [DataMember(Name = "StatusId")]
        private int _statusId { get; set; }
        /// <summary>
        /// Plain casts in both directions: setting X stores (int)X, and an unmatched integer from
        /// the wire reads back as that number cast to OrderStatus.
        /// </summary>
        public OrderStatus Status
        {
            get { return (OrderStatus)_statusId; }
            set { _statusId = (int)value;}
        }
        [DataMember(Name = "TypeId")]
        private int _typeId { get; set; }
        public OrderType Type
        {
            get { return (OrderType)_typeId; }
            set { _typeId = (int)value; }
        }
        [DataMember]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "SanitizeObject requires arrays (not enumerable)")]
        public GatewayIfDoneDTO[] IfDone { get; set; }
        [DataMember]
        public GatewayStopLimitOrderDTO OcoOrder { get; set; }
    }
}
