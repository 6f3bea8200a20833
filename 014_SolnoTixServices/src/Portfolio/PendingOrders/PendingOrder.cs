/*
 * Holds a pending stop or limit order built from an ApiStopLimitOrderDTO, copying its id, market,
 * direction, trigger price, status, expiry and attached orders into the OrderBase members. A
 * linked OCO partner in the DTO is built as a nested PendingOrder by the same constructor. The OCO
 * link fields can be set from inside the assembly so the pending order collection can link both
 * sides of a pair after loading. IfDone entries are split into separate stop and limit attachment
 * arrays.
 */
using System;
using System.Linq;
using IxneDor.Comparer;
using IxneDor.Helpers;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Enums;

#pragma warning disable 1591

namespace SolnoTix.Services.Portfolio.PendingOrders
{
    public sealed class PendingOrder : OrderBase, IPendingOrder, SolnoTix.Interfaces.IOrderDetails
    {
        public int? ParentOrderId { get; }
        public OrderType Type { get; }
        public bool IsStopOrder { get; }
        public bool InOco { get; set; }
        public bool Guaranteed { get; }
        public bool IsTrailing { get; }
        public string ApplicabilityName { get; }

        public OrderApplicability Applicability { get; }
        public OrderStatus Status { get; }
        public DateTime? ExpiryDate { get; }

        [IgnoreCompare]
        public PendingOrder OcoOrder { get; internal set; }

        /// <summary>
        /// Internally settable so PendingOrderCollection can point a partner back at this order.
        /// </summary>
        public int? OcoOrderId { get; internal set; }

        /// <summary>
        /// True whenever a partner id is set, even if the partner order has not been loaded.
        /// </summary>
        public bool IsOcoOrder => OcoOrderId.HasValue;

        public override bool IsPosition => false;

        public bool IsAssociated { get; }

        public bool HasParentOrder => ParentOrderId.HasValue;

        /// <summary>
        /// The boxed OrderId matches the object-keyed Get and Contains that PendingOrderCollection
        /// calls.
        /// </summary>
        public object PendingOrderId => OrderId;

        internal PendingOrder()
        {
        }

        internal PendingOrder(ApiStopLimitOrderDTO dto)
        {
            OrderId = dto.OrderId;
            MarketId = dto.MarketId;

            ParentOrderId = dto.ParentOrderId;

            Type = dto.Type;

            Amount = dto.Quantity;

            IsBuy = dto.Direction == SolnoTix.Enums.OrderDirection.Buy;

            LastChangeDate = dto.LastChangedDateTimeUTC;

            // A missing trigger price becomes 0.
            TriggerPrice = dto.TriggerPrice.GetValueOrDefault();

            ProfileName = dto.AllocationProfileName;

            // Without an OCO DTO the partner id stays null.
            OcoOrderId = dto.OcoOrder?.OrderId;

            IsStopOrder = dto.Type == OrderType.Stop;

            Guaranteed = dto.Guaranteed;

            IsAssociated = dto.Associated;

            IsTrailing = dto.IsTrailing;

            ApplicabilityName = EnumHelper.GetDescription(dto.Applicability, false);

            Applicability = dto.Applicability;

            Status = dto.Status;

            ExpiryDate = dto.ExpiryDateTimeUTC;

            // Builds the partner with this same constructor, so a partner that has its own
            // OcoOrder is built in turn.
            OcoOrder = dto.OcoOrder == null ? null : new PendingOrder(dto.OcoOrder);

            // The ticket id is the decimal text of OrderId, for example 12345 becomes "12345".
            TicketId = dto.OrderId.ToString();

            AssociatedOrders = dto.AssociatedOrders;

            KnockoutLevel = dto.KnockoutLevel;

            // A null IfDone yields empty arrays so callers can enumerate without null checks.
            if (dto.IfDone == null)
            {
                StopOrders = new IAttachedOrderDetailsBase[0];
                LimitOrders = new IAttachedOrderDetailsBase[0];
                IfDone = new ApiIfDoneDTO[0];
            }
            else
            {
                // Each IfDone entry may add a stop, a limit, both or neither; entries with stop
                // and limit, then stop only, give two stops and one limit.
                StopOrders = dto.IfDone.Where(e => e.Stop != null).Select(e => (IAttachedOrderDetailsBase)e.Stop).ToArray();
                LimitOrders = dto.IfDone.Where(e => e.Limit != null).Select(e => (IAttachedOrderDetailsBase)e.Limit).ToArray();
                IfDone = dto.IfDone;
            }

            PositionMethodId = dto.PositionMethodId;
        }
    }
}
