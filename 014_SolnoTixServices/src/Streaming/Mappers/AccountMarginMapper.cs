/*
 * Converts one streamed account-margin update into a new ClientAccountMarginDTO, using a static
 * table that pairs each field name with a setter that converts the raw value to decimal, Int32 or
 * string. Every instance shares that table through the Mapper base.
 */
using GALVENO.Services;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.Streaming.Mappers
{
    public class AccountMarginMapper : Mapper<ClientAccountMarginDTO>
    {
        public AccountMarginMapper()
            : base(FieldMappings)
        {
        }

        /// <summary>
        /// Entry order matters: Mapper.Map passes the value at update position i + 1 to the i-th
        /// setter, so reordering entries changes which value each property receives.
        /// </summary>
        static readonly MapDictionary<ClientAccountMarginDTO> FieldMappings = new MapDictionary<ClientAccountMarginDTO>
        {
            { "Cash", (p, v) => p.Cash = ToDecimal(v) },
            { "CurrencyId", (p, v) => p.CurrencyId = ToInt32(v) },
            { "CurrencyISO", (p, v) => p.CurrencyISO = ToString(v) },
            { "Margin", (p, v) => p.Margin = ToDecimal(v) },
            { "MarginIndicator", (p, v) => p.MarginIndicator = ToDecimal(v) },
            { "NetEquity", (p, v) => p.NetEquity = ToDecimal(v) },
            { "OpenTradeEquity", (p, v) => p.OpenTradeEquity = ToDecimal(v) },
            { "PendingFunds", (p, v) => p.PendingFunds = ToDecimal(v) },
            { "TotalMarginRequirement", (p, v) => p.TotalMarginRequirement = ToDecimal(v) },
            { "TradeableFunds", (p, v) => p.TradeableFunds = ToDecimal(v) },
            { "TradingResource", (p, v) => p.TradingResource = ToDecimal(v) },
            { "TradingAccountId", (p, v) => p.TradingAccountId = ToInt32(v) },
        };
    }
}
