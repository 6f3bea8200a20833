/*
 * Common order request fields over TradingRequestDTO: currency, bid and offer, quantity, audit id
 * and a rollover flag. Direction and position method are stored in private serialized members
 * behind typed public properties.
 */
using System.Runtime.Serialization;
using SolnoTix.Services.Enums;
using OrderDirection = SolnoTix.Enums.OrderDirection;


namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class OrderRequestDTO : TradingRequestDTO
    {
        /// <summary>
        /// Direction goes on the wire as a string and defaults to buy. The Direction property
        /// converts it with ToDirection and ToStringValue.
        /// </summary>
        [DataMember(Name = "Direction")]
        private string _direction = Constants.OrderDirections.Buy;

        [DataMember(Name = "PositionMethodId")]
        private int? _positionMethodId;
        
        [DataMember()]
        public string Currency { get; set; }

        [DataMember()]
        public decimal BidPrice { get; set; }

        [DataMember()]
        public decimal OfferPrice { get; set; }
        
        [DataMember()]
        public decimal Quantity { get; set; }

        [DataMember()]
        public string AuditId { get; set; }

        [DataMember()]
        public bool AutoRollover { get; set; }

        /// <summary>
        /// Nullable cast in both directions: null stays null, and any int maps to an enum value,
        /// whether defined or not.
        /// </summary>
        public OrderPositionMethodType? PositionMethodId
        {
            get { return (OrderPositionMethodType?)_positionMethodId; }
            set { _positionMethodId = (int?)value; }
        }

        public OrderDirection Direction
        {
            get { return _direction.ToDirection(); }
            set { _direction = value.ToStringValue(); }
        }
    }
}
