/*
 * Builds a single table that links keys, each produced by PropertyName.For from a selector over a
 * ClientAccountMarginDTO property, to a delegate that converts an incoming object value and
 * assigns it to that property. Every AccountMarginMapper instance hands the same table to its
 * Mapper base constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using IxneDor.Helpers;
using SolnoTix.Services.Streaming.Mappers;
using SolnoTix.TerminalModule.Business.Streaming.DataObjects;

namespace SolnoTix.TerminalModule.Business.Streaming.Mappers
{
    public class AccountMarginMapper
        : Mapper<ClientAccountMarginDTO>
    {
        /// <summary>
        /// Static, so every instance shares one table.
        /// </summary>
        private static readonly Dictionary<string, Action<ClientAccountMarginDTO, object>> FieldMappings;

        /// <summary>
        /// Runs once, before the first instance is built, so the table is ready before any
        /// constructor passes it on.
        /// </summary>
        static AccountMarginMapper()
        {
            // The collection initializer calls Add for each entry, so a repeated key throws and
            // the type fails to initialise.
            FieldMappings = new Dictionary<string, Action<ClientAccountMarginDTO, object>>
                {
                    { PropertyName.For<ClientAccountMarginDTO>(p => p.Cash), (p, v) => { p.Cash = ToDecimal(v); } },
                    { PropertyName.For<ClientAccountMarginDTO>(p => p.CurrencyId), (p, v) => { p.CurrencyId = ToInt32(v); } },
                    { PropertyName.For<ClientAccountMarginDTO>(p => p.CurrencyISO), (p, v) => { p.CurrencyISO = ToString(v); } },
                    { PropertyName.For<ClientAccountMarginDTO>(p => p.Margin), (p, v) => { p.Margin = ToDecimal(v); } },
                    { PropertyName.For<ClientAccountMarginDTO>(p => p.MarginIndicator), (p, v) => { p.MarginIndicator = ToDecimal(v); } },
                    { PropertyName.For<ClientAccountMarginDTO>(p => p.NetEquity), (p, v) => { p.NetEquity = ToDecimal(v); } },
                    { PropertyName.For<ClientAccountMarginDTO>(p => p.OpenTradeEquity), (p, v) => { p.OpenTradeEquity = ToDecimal(v); } },
                    { PropertyName.For<ClientAccountMarginDTO>(p => p.PendingFunds), (p, v) => { p.PendingFunds = ToDecimal(v); } },
                    { PropertyName.For<ClientAccountMarginDTO>(p => p.TotalMarginRequirement), (p, v) => { p.TotalMarginRequirement = ToDecimal(v); } },
                    { PropertyName.For<ClientAccountMarginDTO>(p => p.TradeableFunds), (p, v) => { p.TradeableFunds = ToDecimal(v); } },
                    { PropertyName.For<ClientAccountMarginDTO>(p => p.TradingResource), (p, v) => { p.TradingResource = ToDecimal(v); } },
                    { PropertyName.For<ClientAccountMarginDTO>(p => p.TradingAccountId), (p, v) => { p.TradingAccountId = ToInt32(v); } },
                };
        }

        /// <summary>
        /// Passes the shared static table instead of building a new one for each instance.
        /// </summary>
        public AccountMarginMapper()
            : base(FieldMappings)
        {
        }
    }
}
