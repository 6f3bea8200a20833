/*
 * Builds a table that maps each QuoteDTO property name to a setter, which converts a loosely typed
 * object value to that property's type. The constructor hands this table to the Mapper<QuoteDTO>
 * base. The table is static, so every QuoteMapper instance shares the same seventeen entries.
 */
#pragma warning disable 1591

namespace SolnoTix.TerminalModule.Business.Streaming.Mappers
{
    using System;
    using System.Collections.Generic;

    using IxneDor.Helpers;

    using SolnoTix.Services.Streaming.Mappers;
    using SolnoTix.TerminalModule.Business.Streaming.DataObjects;

    /// <summary>
    /// Adds no members of its own. Its behaviour comes from the shared FieldMappings table and
    /// whatever the base class does with it.
    /// </summary>
    public class QuoteMapper : Mapper<QuoteDTO>
    {
        /// <summary>
        /// Keys come from PropertyName.For over property expressions rather than literal strings,
        /// so they follow the QuoteDTO property names. The collection initializer calls Add, so
        /// adding a property twice throws while the type is initialized. Only ApprovalDateTimeUTC
        /// uses ToNullableDateTime. RequestDateTimeUTC uses ToDateTime instead.
        /// </summary>
        private static readonly Dictionary<string, Action<QuoteDTO, object>> FieldMappings = new Dictionary<string, Action<QuoteDTO, object>>
        {
            {
                PropertyName.For<QuoteDTO>(p => p.QuoteId),
                (p, v) => p.QuoteId = ToInt32(v)
            },
            {
                PropertyName.For<QuoteDTO>(p => p.OrderId),
                (p, v) => p.OrderId = ToInt32(v)
            },
            {
                PropertyName.For<QuoteDTO>(p => p.MarketId),
                (p, v) => p.MarketId = ToInt32(v)
            },
            {
                PropertyName.For<QuoteDTO>(p => p.BidPrice),
                (p, v) => p.BidPrice = ToDecimal(v)
            },
            {
                PropertyName.For<QuoteDTO>(p => p.BidAdjust),
                (p, v) => p.BidAdjust = ToDecimal(v)
            },
            {
                PropertyName.For<QuoteDTO>(p => p.OfferPrice),
                (p, v) => p.OfferPrice = ToDecimal(v)
            },
            {
                PropertyName.For<QuoteDTO>(p => p.OfferAdjust),
                (p, v) => p.OfferAdjust = ToDecimal(v)
            },
            {
                PropertyName.For<QuoteDTO>(p => p.Quantity),
                (p, v) => p.Quantity = ToDecimal(v)
            },
            {
                PropertyName.For<QuoteDTO>(p => p.CurrencyId),
                (p, v) => p.CurrencyId = ToInt32(v)
            },
            {
                PropertyName.For<QuoteDTO>(p => p.StatusId),
                (p, v) => p.StatusId = ToInt32(v)
            },
            {
                PropertyName.For<QuoteDTO>(p => p.TypeId),
                (p, v) => p.TypeId = ToInt32(v)
            },
            {
                PropertyName.For<QuoteDTO>(p => p.RequestDateTimeUTC),
                (p, v) => p.RequestDateTimeUTC = ToDateTime(v)
            },
            {
                PropertyName.For<QuoteDTO>(p => p.ApprovalDateTimeUTC),
                (p, v) => p.ApprovalDateTimeUTC = ToNullableDateTime(v)
            },
            {
                PropertyName.For<QuoteDTO>(p => p.BreathTimeSecs),
                (p, v) => p.BreathTimeSecs = ToInt32(v)
            },
            {
                PropertyName.For<QuoteDTO>(p => p.IsOversize),
                (p, v) => p.IsOversize = ToBoolean(v)
            },
            {
                PropertyName.For<QuoteDTO>(p => p.ReasonId),
                (p, v) => p.ReasonId = ToInt32(v)
            },
            {
                PropertyName.For<QuoteDTO>(p => p.TradingAccountId),
                (p, v) => p.TradingAccountId = ToInt32(v)
            }
        };

        /// <summary>
        /// Passes the static table by reference, so each instance works against the same dictionary
        /// object.
        /// </summary>
        public QuoteMapper()
            : base(FieldMappings)
        {
        }
    }
}
