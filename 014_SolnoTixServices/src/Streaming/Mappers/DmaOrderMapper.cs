/*
 * Converts one streamed Dma order update into a new DmaOrderDTO. A static table pairs each field
 * name with a setter. Plain fields go through the base converters, while status, side, order type
 * and time in force are read as strings and turned into enums by the From extension methods.
 * Price, StopPrice and ExpireDateTime use nullable converters, whereas LastPrice, AveragePrice,
 * the quantities and TransactionDateTime do not.
 */
using IxneDor.Helpers;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using GALVENO.Services;

namespace SolnoTix.Services.Streaming.Mappers
{
    public class DmaOrderMapper : Mapper<DmaOrderDTO>
    {
        public DmaOrderMapper()
            : base(FieldMappings)
        {
        }

        /// <summary>
        /// An entry's position decides which update value it reads, because Mapper.Map passes the
        /// value at position i + 1 to the i-th setter; inserting a field mid-table shifts every
        /// later one.
        /// </summary>
        static readonly MapDictionary<DmaOrderDTO> FieldMappings = new MapDictionary<DmaOrderDTO>
        {
            { "TradingAccountId", (p, v) => p.TradingAccountId = ToInt32(v) },
            { "ClientOrderId", (p, v) => p.ClientOrderId = ToString(v) },
            { "OrderId", (p, v) => p.OrderId = ToString(v) },
            { "OrderStatus", (p, v) => p.OrderStatus = ToString(v).FromDmaOrderStatus() },
            { "ExecType", (p, v) => p.ExecType = ToString(v) },
            { "OrderRejectReason", (p, v) => p.OrderRejectReason = ToInt32(v) },
            { "MarketId", (p, v) => p.MarketId = ToInt32(v) },
            { "Symbol", (p, v) => p.Symbol = ToString(v) },
            { "BuySell", (p, v) => p.BuySell = ToString(v).FromDmaBuySell() },
            { "OrderType", (p, v) => p.OrderType = ToString(v).FromDmaOrderType() },
            { "OrderQty", (p, v) => p.OrderQty = ToDecimal(v) },
            { "Price", (p, v) => p.Price = ToNullableDecimal(v) },
            { "StopPrice", (p, v) => p.StopPrice = ToNullableDecimal(v) },
            { "TimeInForce", (p, v) => p.TimeInForce = ToString(v).FromDmaTimeInForce() },
            { "ExpireDateTime", (p, v) => p.ExpireDateTime = ToNullableDateTime(v) },
            { "ExpireTimeMs", (p, v) => p.ExpireTimeMs = ToInt32(v, true) },
            { "LastQty", (p, v) => p.LastQty = ToDecimal(v) },
            { "LastPrice", (p, v) => p.LastPrice = ToDecimal(v) },
            { "AveragePrice", (p, v) => p.AveragePrice = ToDecimal(v) },
            { "CumulativeQty", (p, v) => p.CumulativeQty = ToDecimal(v) },
            { "LeavesQty", (p, v) => p.LeavesQty = ToDecimal(v) },
            { "Text", (p, v) => p.Text = ToString(v) },
            { "TransactionDateTime", (p, v) => p.TransactionDateTime = ToDateTime(v) },
        };
    }
}
