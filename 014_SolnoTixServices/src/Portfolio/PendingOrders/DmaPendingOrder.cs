/*
 * Wraps one DMA order record from a DmaOrderDTO as a pending order that cannot change after it is
 * built. The order is identified by its ClientOrderId: both the IIdentified id and PendingOrderId
 * return it. Pending-order collections match DMA orders on that value. The order never reports a
 * parent and is never a position.
 */
using System;
using IxneDor.Comparer;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using GALVENO.Services;
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using Enums_OrderApplicability = global::SolnoTix.Enums.OrderApplicability;
using Enums_OrderDirection = global::SolnoTix.Enums.OrderDirection;

namespace SolnoTix.Services.Portfolio.PendingOrders
{
    public sealed class DmaPendingOrder : IBasicDmaOrderDetails, IIdentified, IPendingOrder
    {
        /// <summary>
        /// The identity is the client order id, not OrderId, so lookups and diffs by pending order
        /// id compare client ids.
        /// </summary>
        object IIdentified.Id => ClientOrderId;
        public string ClientOrderId { get; }
        public string OrderId { get; }
        public int MarketId { get; }

        private readonly int? _parentOrderId;
        public int? ParentOrderId => _parentOrderId;
        public OrderType Type { get; }
        public decimal Amount { get; }
        public bool IsBuy { get; }

        /// <summary>
        /// Marked to be left out of comparison, so a new transaction time alone does not make the
        /// order count as modified.
        /// </summary>
        [IgnoreCompare]
        public DateTime LastChangeDate { get; }

        public decimal TriggerPrice { get; }
        public string ProfileName { get; }
        public bool IsStopOrder { get; }
        public string ApplicabilityName { get; }
        public Enums_OrderApplicability Applicability { get; }
        public DmaOrderStatus Status { get; }
        public DateTime? ExpiryDate { get; }
        public bool IsPosition => false;
        /// <summary>
        /// When these arrays are compared, their elements are matched by ClientOrderId.
        /// </summary>
        [CompareKey(nameof(IBasicDmaOrderDetails.ClientOrderId))]
        public IAttachedOrderDetailsBase[] StopOrders { get; }
        [CompareKey(nameof(IBasicDmaOrderDetails.ClientOrderId))]
        public IAttachedOrderDetailsBase[] LimitOrders { get; }

        [IgnoreCompare]
        public ApiIfDoneDTO[] IfDone { get; }

        public bool HasParentOrder => false;

        public object PendingOrderId => ClientOrderId;

        /// <summary>
        /// Leaves every property at its default, so the arrays stay null here, unlike in the DTO
        /// constructor.
        /// </summary>
        internal DmaPendingOrder()
        {
        }

        internal DmaPendingOrder(DmaOrderDTO dto)
        {
            ClientOrderId = dto.ClientOrderId;
            OrderId = dto.OrderId;
            MarketId = dto.MarketId;
            _parentOrderId = null;
            Type = dto.OrderType;
            Amount = dto.OrderQty;
            IsBuy = dto.BuySell == Enums_OrderDirection.Buy;
            LastChangeDate = dto.TransactionDateTime;
            // Stop orders take StopPrice and all other types take Price. A null value becomes 0,
            // so a Stop with no StopPrice gets a TriggerPrice of 0.
            TriggerPrice = (dto.OrderType == OrderType.Stop ? dto.StopPrice : dto.Price).GetValueOrDefault();
            ProfileName = null;
            IsStopOrder = dto.OrderType == OrderType.Stop;
            // Keeps the description text of TimeInForce next to the raw enum value in
            // Applicability.
            ApplicabilityName = EnumHelper.GetDescription(dto.TimeInForce, false);
            Applicability = dto.TimeInForce;
            Status = dto.OrderStatus;
            ExpiryDate = dto.ExpireDateTime;
            // Empty arrays rather than null, so callers can enumerate attached orders without null
            // checks.
            StopOrders = new IAttachedOrderDetailsBase[0];
            LimitOrders = new IAttachedOrderDetailsBase[0];
            IfDone = new ApiIfDoneDTO[0];
        }
    }
}
