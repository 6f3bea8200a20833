/*
 * Describes one pending stop or limit order, built from an ApiStopLimitOrderDTO. The DTO
 * constructor copies the DTO fields and derives IsStopOrder, ApplicabilityName and TicketId from
 * them. It also builds a nested PendingOrder for any linked OCO order and splits the if-done
 * entries into stop and limit arrays. InOco, OcoOrder and OcoOrderId stay settable from outside,
 * so the owning collection can link OCO partners after construction.
 */
using System;
using System.Linq;

using IxneDor.Comparer;
using IxneDor.Helpers;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.TerminalModule.Business.Services.DataObjects.Enums;

namespace SolnoTix.Services.Portfolio
{
    public class PendingOrder : OrderBase, IOrderDetails
    {
        #region Properties

        public int? ParentOrderId { get; private set; }

        public SolnoTix.TerminalModule.Business.Services.DataObjects.Enums.OrderType Type { get; private set; }
        public bool IsStopOrder { get; private set; }
        /// <summary>
        /// The constructor never sets this; PendingOrderCollection sets it after loading, once OCO
        /// partners have been matched.
        /// </summary>
        public bool InOco { get; set; }
        public bool Guaranteed { get; private set; }
        public bool IsTrailing { get; private set; }

        public string ApplicabilityName { get; private set; }

        public OrderApplicability Applicability { get; private set; }
        public OrderStatus Status { get; private set; }

        public DateTime? ExpiryDate { get; private set; }

        /// <summary>
        /// Excluded from comparison, so change detection between snapshots does not follow the link
        /// to the partner order, which may point back to this one.
        /// </summary>
        [IgnoreCompare]
        public PendingOrder OcoOrder { get; internal set; }

        public int? OcoOrderId { get; internal set; }

        /// <summary>
        /// True whenever a partner order id is known, even if the partner object itself was never
        /// found in the list.
        /// </summary>
        public bool IsOcoOrder
        {
            get { return OcoOrderId.HasValue; }
        }

        public override bool IsPosition
        {
            get { return false; }
        }

        #endregion

        public PendingOrder()
        {

        }

        internal PendingOrder(ApiStopLimitOrderDTO dto)
        {
            OrderId = dto.OrderId;
            MarketId = dto.MarketId;
            ParentOrderId = dto.ParentOrderId;
            Type = dto.Type;
            Amount = dto.Quantity;
            IsBuy = dto.Direction == OrderDirection.Buy;
            LastChangeDate = dto.LastChangedDateTimeUTC;
            // Precondition: dto.TriggerPrice must have a value, otherwise Nullable.Value throws
            // InvalidOperationException.
            TriggerPrice = dto.TriggerPrice.Value;
            ProfileName = dto.AllocationProfileName;
            OcoOrderId = dto.OcoOrder != null ? dto.OcoOrder.OrderId : new int?();
            IsStopOrder = dto.Type == TerminalModule.Business.Services.DataObjects.Enums.OrderType.Stop;
            Guaranteed = dto.Guaranteed;
            IsTrailing = dto.IsTrailing;
            ApplicabilityName = EnumHelper.GetDescription(dto.Applicability, false);
            Applicability = dto.Applicability;
            Status = dto.Status;
            ExpiryDate = dto.ExpiryDateTimeUTC;
            // Builds the partner recursively from the nested DTO; PendingOrderCollection replaces
            // this copy with the listed instance when it finds the partner.
            OcoOrder = dto.OcoOrder == null
                ? null
                : new PendingOrder(dto.OcoOrder);
            TicketId = dto.OrderId.ToString();

            // A missing if-done list becomes three empty arrays, so consumers never need a null
            // check on StopOrders, LimitOrders or IfDone.
            if (dto.IfDone == null)
            {
                StopOrders = new IAttachedOrderDetailsBase[0];
                LimitOrders = new IAttachedOrderDetailsBase[0];
                IfDone = new ApiIfDoneDTO[0];
            }
            else
            {
                // Each if-done entry may carry a stop, a limit, both or neither; null legs are
                // dropped, so either array can be shorter than IfDone.
                StopOrders = dto.IfDone.Where(e => e.Stop != null).Select(e => e.Stop).ToArray();

                LimitOrders = dto.IfDone.Where(e => e.Limit != null).Select(e => e.Limit).ToArray();

                IfDone = dto.IfDone;
            }
        }
    }
}
