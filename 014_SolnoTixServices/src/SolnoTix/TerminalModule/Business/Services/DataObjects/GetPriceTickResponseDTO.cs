/*
 * Response contract carrying an array of timestamped price ticks.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
	using System.Runtime.Serialization;

	[DataContract]
	public class GetPriceTickResponseDTO
	{
		[DataMember]
		public PriceTickDTO[] PriceTicks { get; set; }
	}
}
