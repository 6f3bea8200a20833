/*
 * Order request built for each firing trade; Amount and the ids come from the trading system, and
 * direction, open and hedge flags come from the trade.
 */
using System;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.Implementations
{
    public sealed class TradingSystemOrder : ITradingSystemOrder
    {
        public Decimal Amount { get; set; }
        public Boolean IsBuy { get; set; }
        public Boolean IsOpen { get; set; }
        public Boolean Hedge { get; set; }
        public Guid TradingSystemId { get; set; }
        public Guid TradingSystemTypeId { get; set; }
    }
}
