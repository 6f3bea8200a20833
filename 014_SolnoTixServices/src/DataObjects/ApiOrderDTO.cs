/*
 * Base wire shape for orders: market, account, quantity, price, currency and status, plus attached
 * if-done, OCO and associated stop and limit orders. Direction, status, type and position method
 * are serialized as private string or int members and exposed as enums through conversion.
 * GetAssociatedOrders flattens AssociatedOrders into an array of zero to two entries, with the
 * stop before the limit.
 */
using System.Runtime.Serialization;
using IxneDor.Comparer;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Services.Enums;
using System;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public abstract class ApiOrderDTO 
    {
        [DataMember]
        public int? ParentOrderId { get; set; }

        [DataMember]
        public int OrderId { get; set; }
        
        [DataMember]
        public bool AutoRollover { get; set; }
        
        [DataMember]
        public int MarketId { get; set; }

        [DataMember(Name = "Direction")]
        // Buy is the default direction - note we should ALWAYS pass the direction explicitly though
        private string _direction = Constants.OrderDirections.Buy;
        public OrderDirection Direction
        {
            // Every read and write converts through the ToDirection and ToStringValue helpers, so
            // the wire keeps the string form.
            get { return _direction.ToDirection(); }
            set { _direction = value.ToStringValue(); }
        }

        [DataMember]
        public decimal Quantity { get; set; }
        
        [DataMember]
        public int TradingAccountId { get; set; }

        /// <summary>
        /// An explicit price for deal or pending requests.
        /// Can be a limit, trigger or current price
        /// </summary>
        [DataMember]
        public decimal? Price { get; set; }

        [DataMember]
        public int CurrencyId { get; set; }

        /// <summary>
        /// Private auto-properties marked as data members carry the status and type ids, and the
        /// Status and Type properties cast them.
        /// </summary>
        [DataMember(Name = "StatusId")]
        private int _statusId { get; set; }
        public OrderStatus Status { get { return (OrderStatus)_statusId; } set { _statusId = (int)value; } }

        [DataMember(Name = "TypeId")]
        private int _typeId { get; set; }
        public OrderType Type { get { return (OrderType)_typeId; } set { _typeId = (int)value; } }

        [DataMember]
        [IgnoreCompare]
        public ApiIfDoneDTO[] IfDone { get; set; }

        [DataMember]
        public ApiStopLimitOrderDTO OcoOrder { get; set; }

        /// <summary>
        /// Optional reference to identify which client created the order
        /// </summary>
        [DataMember]
        public string Reference { get; set; }

        /// <summary>
        /// Optional value for the allocation profile name to broker order into
        /// </summary>
        [DataMember]
        public string AllocationProfileName { get; set; }

        [DataMember]
        public ApiIfDoneDTO AssociatedOrders { get; set; }

        public IAttachedOrderDetailsBase[] GetAssociatedOrders()
        {
            // Never returns null: a missing AssociatedOrders, or one with neither leg set, gives
            // an empty array.
            if (AssociatedOrders == null)
                return new IAttachedOrderDetailsBase[0];

            // When both legs exist, the stop comes first.
            if (AssociatedOrders.Stop != null && AssociatedOrders.Limit != null)
                return new IAttachedOrderDetailsBase[] { AssociatedOrders.Stop, AssociatedOrders.Limit };

            if (AssociatedOrders.Stop != null)
                return new IAttachedOrderDetailsBase[] { AssociatedOrders.Stop };

            if (AssociatedOrders.Limit != null)
                return new IAttachedOrderDetailsBase[] { AssociatedOrders.Limit };

            return new IAttachedOrderDetailsBase[0];
        }

        [DataMember(Name = "PositionMethodId")]
        private int? _positionMethodId;

        /// <summary>
        /// Null maps to null in both directions, and any other value is cast to or from its int id.
        /// </summary>
        public OrderPositionMethodType? PositionMethodId { get { return _positionMethodId.HasValue ? (OrderPositionMethodType?)_positionMethodId.Value : null; } set { _positionMethodId = value.HasValue ? (int)value.Value : (int?)null; } }
    }
}
