/*
 * Plain data holder for one order's state: the account, order and market ids, the side, type and
 * time-in-force, quantities, prices, expiry, fill figures and a transaction time. It has no logic.
 * Nullable members such as Price, StopPrice, ExpireDateTime and ExpireTimeMs stay null when not
 * set, while the non-nullable decimals default to zero.
 */
using System;
using SolnoTix.Enums;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.Queues.Mappers.DataObjects
{
    public class DmaOrderDTO
    {
        public int TradingAccountId { get; set; }
        public string ClientOrderId { get; set; }
        public string OrderId { get; set; }
        public DmaOrderStatus OrderStatus { get; set; }
        public string ExecType { get; set; }
        public int OrderRejectReason { get; set; }
        public int MarketId { get; set; }
        public string Symbol { get; set; }
        public OrderDirection BuySell { get; set; }
        public OrderType OrderType { get; set; }
        public decimal OrderQty { get; set; }
        public decimal? Price { get; set; }
        public decimal? StopPrice { get; set; }
        public OrderApplicability TimeInForce { get; set; }
        public DateTime? ExpireDateTime { get; set; }
        public long? ExpireTimeMs { get; set; }
        public decimal LastQty { get; set; }
        public decimal LastPrice { get; set; }
        public decimal AveragePrice { get; set; }
        public decimal CumulativeQty { get; set; }
        public decimal LeavesQty { get; set; }
        public string Text { get; set; }
        public DateTime TransactionDateTime { get; set; }
    }
}
