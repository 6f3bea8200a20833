/*
 * Turns streamed order fields, each given as a name and a raw value, into properties on an
 * OrderDTO. A static table pairs each property name with a setter that converts the value, and the
 * constructor hands that table to the base Mapper. Status and type values go through local helpers
 * that cast to string first.
 */
using System;
using System.Collections.Generic;
using IxneDor.Helpers;
using SolnoTix.Services.Streaming.Mappers;
using SolnoTix.TerminalModule.Business.Services.DataObjects.Enums;
using SolnoTix.TerminalModule.Business.Streaming.DataObjects;

namespace SolnoTix.TerminalModule.Business.Streaming.Mappers
{
    /// <summary>
    /// Maps received field values to the object <see cref="OrderDTO"/>.
    /// </summary>
    public class OrderMapper : Mapper<OrderDTO>
    {
        /// <summary>
        /// Each key is built from a property expression, so renaming a property renames its key
        /// too. The table is static and shared by every OrderMapper instance. Two entries with the
        /// same key would make the collection initializer throw while the type initializes, so the
        /// mapper could not be used at all.
        /// </summary>
        private static readonly Dictionary
            <string, Action<OrderDTO, object>> FieldMappings =
                new Dictionary<string, Action<OrderDTO, object>
                    >
                    {
                        { PropertyName.For<OrderDTO>(p => p.AutoRollover), (p, v) => p.AutoRollover = ToBoolean(v) },
                        { PropertyName.For<OrderDTO>(p => p.ClientAccountId), (p, v) => p.ClientAccountId = ToInt32(v) },
                        { PropertyName.For<OrderDTO>(p => p.Currency), (p, v) => p.Currency = ToString(v) },
                        { PropertyName.For<OrderDTO>(p => p.CurrencyId), (p, v) => p.CurrencyId = ToInt32(v) },
                        { PropertyName.For<OrderDTO>(p => p.Direction), (p, v) => p.Direction = ToOrderDirection(v) },
                        { PropertyName.For<OrderDTO>(p => p.LastChangedTime), (p, v) => p.LastChangedTime = ToDateTime(v) },
                        { PropertyName.For<OrderDTO>(p => p.MarketId), (p, v) => p.MarketId = ToInt32(v) },
                        { PropertyName.For<OrderDTO>(p => p.OpenPrice), (p, v) => p.OpenPrice = ToDecimal(v) },
                        { PropertyName.For<OrderDTO>(p => p.OrderId), (p, v) => p.OrderId = ToInt32(v) },
                        { PropertyName.For<OrderDTO>(p => p.OriginalLastChangedDateTime), (p, v) => p.OriginalLastChangedDateTime = ToDateTime(v) },
                        { PropertyName.For<OrderDTO>(p => p.OriginalQuantity), (p, v) => p.OriginalQuantity = ToDecimal(v) },
                        { PropertyName.For<OrderDTO>(p => p.PositionMethodId), (p, v) => p.PositionMethodId = ToInt32(v) },
                        { PropertyName.For<OrderDTO>(p => p.Quantity), (p, v) => p.Quantity = ToDecimal(v) },
                        { PropertyName.For<OrderDTO>(p => p.ReasonId), (p, v) => p.ReasonId = ToInt32(v) },
                        { PropertyName.For<OrderDTO>(p => p.Status), (p, v) => p.Status = ToOrderStatus(v) },
                        { PropertyName.For<OrderDTO>(p => p.TradingAccountId), (p, v) => p.TradingAccountId = ToInt32(v) },
                        { PropertyName.For<OrderDTO>(p => p.Type), (p, v) => p.Type = ToOrderType(v) },
                        { PropertyName.For<OrderDTO>(p => p.Price), (p, v) => p.Price = ToDecimal(v) },
                    };

        /// <summary>
        /// Initializes a new instance of the <see cref="OrderMapper"/> class.
        /// </summary>
        public OrderMapper() : base(FieldMappings)
        {
        }

        /// <summary>
        /// Any value that is not a string makes this cast throw InvalidCastException. The parsing
        /// itself is left to the string extension method ToOrderStatus.
        /// </summary>
        private static OrderStatus ToOrderStatus(object value)
        {
            return ((string)value).ToOrderStatus();
        }

        /// <summary>
        /// The same string cast as in ToOrderStatus, with parsing done by the string extension
        /// method ToOrderType.
        /// </summary>
        private static OrderType ToOrderType(object value)
        {
            return ((string)value).ToOrderType();
        }
    }
}
