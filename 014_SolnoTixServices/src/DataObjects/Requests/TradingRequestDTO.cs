/*
 * Base for trading requests. Only the trading account id and market id are serialized; the Guid Id
 * generated in the constructor and the IsDmaMarket flag have no [DataMember] and stay local.
 */
using System;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class TradingRequestDTO
    {
        public TradingRequestDTO()
        {
	        Id = Guid.NewGuid();
        }

        public Guid Id { get; set; }

        [DataMember()]
        public int TradingAccountId { get; set; }

        [DataMember()]
        public int MarketId { get; set; }

        public Boolean IsDmaMarket { get; set; }
    }
}
