/*
 * Market history as an array of price bars plus one separate partial price bar, which may be null.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
	using System.Runtime.Serialization;
	using SolnoTix.Services.DataObjects;

	[DataContract]
	public class MarketHistoryDTO
	{
		[DataMember]
		public PriceBarDTO[] PriceBars { get; set; }

		[DataMember]
		public PriceBarDTO PartialPriceBar { get; set; }
	}
}
