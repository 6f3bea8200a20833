/*
 * Request contract naming the market ids of interest, optionally scoped to one trading account.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
	using System.Runtime.Serialization;

	[DataContract]
	public class ListMarketInformationRequestDTO
    {
        [DataMember]
        public int[] MarketIds { get; set; }

        [DataMember]
        public int? TradingAccountId { get; set; }
    }
}
