/*
 * Carries one streamed order's state as plain settable properties with no logic of their own, so
 * each field holds whatever its mapper writes, and an unset field keeps its type's default (zero,
 * null, false or DateTime.MinValue).
 */
using System;
using SolnoTix.Enums;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.Queues.Mappers.DataObjects
{
    /// <summary>
    /// An order's state, as streamed.
    /// </summary>
    public class OrderDTO
    {
        public int OrderId { get; set; }

        public int MarketId { get; set; }

        public int ClientAccountId { get; set; }

        public int TradingAccountId { get; set; }

        public OrderStatus Status { get; set; }

        /// <summary>
        /// Why the order has its status (for instance the rejection reason).
        /// </summary>
        public int ReasonId { get; set; }

        public OrderType Type { get; set; }

        public OrderDirection Direction { get; set; }

        /// <summary>
        /// Quantity and OriginalQuantity are stored separately; nothing here keeps them related.
        /// </summary>
        public decimal Quantity { get; set; }

        public decimal OriginalQuantity { get; set; }

        public decimal Price { get; set; }

        public decimal OpenPrice { get; set; }

        /// <summary>
        /// CurrencyId and Currency are set independently; nothing here keeps them consistent.
        /// </summary>
        public int CurrencyId { get; set; }

        public string Currency { get; set; }

        public int PositionMethodId { get; set; }

        public bool AutoRollover { get; set; }

        public DateTime LastChangedTime { get; set; }

        public DateTime OriginalLastChangedDateTime { get; set; }
    }
}
