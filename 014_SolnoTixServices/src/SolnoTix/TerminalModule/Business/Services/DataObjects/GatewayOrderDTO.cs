/*
 * Order contract in which three members are serialized as primitives under fixed names: Direction
 * as a string, StatusId and TypeId as integers. Each is wrapped by a public enum property that
 * converts on every get and set.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;

    using SolnoTix.Enums;

    using SolnoTix.Services.DataObjects;
    using SolnoTix.TerminalModule.Business.Services.DataObjects.Constants;
    using SolnoTix.TerminalModule.Business.Services.DataObjects.Enums;

    [DataContract]
    public class GatewayOrderDTO
    {
        [DataMember]
        public int OrderId { get; set; }

        [DataMember]
        public int MarketId { get; set; }

        /// <summary>
        /// Defaults to OrderDirections.Buy when the object is created in code and Direction is
        /// never set.
        /// </summary>
        [DataMember(Name = "Direction")]
        private string _direction = OrderDirections.Buy;
        public OrderDirection Direction
        {
            get
            {
                return _direction.ToDirection();
            }
            set
            {
                _direction = value.ToStringValue();
            }
        }

        [DataMember]
        public decimal Quantity { get; set; }

        [DataMember]
        public decimal? TriggerPrice { get; set; } 

        [DataMember]
        public decimal TradingAccountId { get; set; }

        [DataMember]
        public int CurrencyId { get; set; }

        /// <summary>
        /// Private property, serialized as StatusId, holding the raw integer; Status casts it, so
        /// an integer with no matching OrderStatus member still passes through unchanged rather
        /// than throwing.
        /// </summary>
        [DataMember(Name="StatusId")]
        private int _statusId { get; set; }
        public OrderStatus Status
        {
            get { return (OrderStatus) _statusId; }
            set { _statusId = (int) value; }
        }

        /// <summary>
        /// Same pattern as StatusId, for TypeId and OrderType.
        /// </summary>
        [DataMember(Name = "TypeId")]
        private int _typeId { get; set; }
        public OrderType Type
        {
            get { return (OrderType) _typeId; }
            set { _typeId = (int) value; }
        }

        [DataMember]
        public GatewayIfDoneDTO[] IfDone { get; set; }

        [DataMember]
        public GatewayStopLimitOrderDTO OcoOrder { get; set; }
    }
}
