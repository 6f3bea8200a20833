/*
 * Maps order updates to OrderDTO by field name, handing the Mapper base a dictionary in which each
 * schema field is paired with a setter that converts the raw value. Status and Type are converted
 * from text through extension methods, and every other field uses a MapperBase converter.
 */
using Lightstreamer.DotNet.Client;

using System;

using SolnoTix.Services.Enums;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.Streaming.Mappers
{
    public class OrderMapper : Mapper<OrderDTO>
    {
        /// <summary>
        /// None of these setters tolerates empty text: ToInt32, ToDecimal and ToBoolean throw on an
        /// empty string, so a blank field fails the whole mapping instead of being left at its
        /// default.
        /// </summary>
        private static readonly MapDictionary<OrderDTO> FieldMappings = new MapDictionary<OrderDTO>()
        {
            { "AutoRollover", (p, v) => p.AutoRollover = ToBoolean(v) },
            { "ClientAccountId", (p, v) => p.ClientAccountId = ToInt32(v) },
            { "Currency", (p, v) => p.Currency = ToString(v) },
            { "CurrencyId", (p, v) => p.CurrencyId = ToInt32(v) },
            { "Direction", (p, v) => p.Direction = ToOrderDirection(v) },
            { "LastChangedTime", (p, v) => p.LastChangedTime = ToDateTime(v) },
            { "MarketId", (p, v) => p.MarketId = ToInt32(v) },
            { "OpenPrice", (p, v) => p.OpenPrice = ToDecimal(v) },
            { "OrderId", (p, v) => p.OrderId = ToInt32(v) },
            { "OriginalLastChangedDateTime", (p, v) => p.OriginalLastChangedDateTime = ToDateTime(v) },
            { "OriginalQuantity", (p, v) => p.OriginalQuantity = ToDecimal(v) },
            { "PositionMethodId", (p, v) => p.PositionMethodId = ToInt32(v) },
            { "Quantity", (p, v) => p.Quantity = ToDecimal(v) },
            { "ReasonId", (p, v) => p.ReasonId = ToInt32(v) },
            { "Status", (p, v) => p.Status = ToOrderStatus(v) },
            { "TradingAccountId", (p, v) => p.TradingAccountId = ToInt32(v) },
            { "Type", (p, v) => p.Type = ToOrderType(v) },
            { "Price", (p, v) => p.Price = ToDecimal(v) }
        };

        public OrderMapper()
            : base(FieldMappings)
        {
        }

        /// <summary>
        /// The value must be a string. How unknown text is handled depends on the ToOrderStatus and
        /// ToOrderType extension methods.
        /// </summary>
        private static OrderStatus ToOrderStatus(object value) => ((string)value).ToOrderStatus();

        private static OrderType ToOrderType(object value) => ((string)value).ToOrderType();
    }
}
