/*
 * Event payload that pairs a market's integer id with a Guid.
 */
using System;

namespace SolnoTix.Services.KnockoutRunner
{
    public class KnockoutMarketIdentificationDTO
    {
        public int MarketId { get; set; }
        public Guid Guid { get; set; }
    }
}
