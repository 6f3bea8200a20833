/*
 * Historical stop or limit order record. Direction is serialized as a string under the name
 * Direction and converted to and from the OrderDirection enum by extension methods, while type,
 * applicability and status are serialized as their enums.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;

    using SolnoTix.Enums;

    using SolnoTix.TerminalModule.Business.Services.DataObjects.Constants;
    using SolnoTix.TerminalModule.Business.Services.DataObjects.Enums;
    
    [DataContract]
    public class ApiStopLimitOrderHistoryDTO
    {
        [DataMember]
        public int OrderId { get; set; }

        [DataMember]
        public int MarketId { get; set; }

        [DataMember]
        public string MarketName { get; set; }

        /// <summary>
        /// Private field serialized in place of the Direction property; defaults to
        /// OrderDirections.Buy, so a record built in code without setting Direction reads as a buy.
        /// </summary>
        [DataMember(Name = "Direction")]
        private string _direction = OrderDirections.Buy;
        public OrderDirection Direction
        {
            get
            {
                // ToDirection turns the stored string back into the enum on each read.
                return _direction.ToDirection();
            }
            set
            {
                _direction = value.ToStringValue();
            }
        }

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
        public System.DateTime LastChangedDateTimeUtc { get; set; }

        [DataMember]
        public string TradeReference { get; set; }
    }
}
