/*
 * Market setting made of a unit string and an optional integer amount.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
	using System.Runtime.Serialization;

	[DataContract]
	public class MarketEodDTO
	{
		[DataMember]
		public string MarketEodUnit { get; set; }

		[DataMember]
		public int? MarketEodAmount { get; set; }
	}
}
