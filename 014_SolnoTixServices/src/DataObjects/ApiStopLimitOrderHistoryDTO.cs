/*
 * Records one historical stop or limit order. Status, type and applicability serialize directly as
 * enum members. Direction travels as a string behind the Direction property, which converts both
 * ways through extension methods.
 */
using SolnoTix.Enums;
using SolnoTix.Services.DataObjects.Constants;
using SolnoTix.Services.Enums;
using System;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ApiStopLimitOrderHistoryDTO
    {
        public OrderDirection Direction
        {
            get { return _direction.ToDirection(); }
            set { _direction = value.ToStringValue(); }
        }

        /// <summary>
        /// Starts as the buy value on a constructed instance, so Direction reads as a buy until it
        /// is set.
        /// </summary>
        [DataMember(Name="Direction")]
        private string _direction = OrderDirections.Buy;

        [DataMember]
        public int OrderId { get; set; }
        [DataMember]
        public int MarketId { get; set; }
        [DataMember]
        public string MarketName { get; set; }
        [DataMember]
        public decimal OriginalQuantity { get; set; }
        [DataMember]
        public decimal? Price { get; set; }
        [DataMember]
        public decimal TriggerPrice { get; set; }
        [DataMember]
        public int TradingAccountId { get; set; }
        [DataMember]
        public OrderType TypeId { get; set; }
        [DataMember]
        public OrderApplicability OrderApplicabilityId { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public OrderStatus StatusId { get; set; }
        [DataMember]
        public DateTime LastChangedDateTimeUtc { get; set; }
        [DataMember]
        public string TradeReference { get; set; }
        /// <summary>
        /// Optional on the wire, so it may stay null.
        /// </summary>
        [DataMember(Name = "KnockOutLevel", IsRequired = false)]
        public decimal? KnockoutLevel { get; set; }
    }
}
