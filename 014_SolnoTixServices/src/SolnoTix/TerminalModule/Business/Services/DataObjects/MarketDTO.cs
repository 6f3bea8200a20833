/*
 * Minimal market contract pairing a market id with its name.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
	using System.Runtime.Serialization;

	[DataContract]
	public class MarketDTO
	{
		[DataMember]
		public int MarketId { get; set; }

		[DataMember]
		public string Name { get; set; }
	}
}
