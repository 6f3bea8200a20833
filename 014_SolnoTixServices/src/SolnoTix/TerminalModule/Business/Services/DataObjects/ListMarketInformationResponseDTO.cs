/*
 * Response contract returning an array of market information entries.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
	using System.Runtime.Serialization;
	using SolnoTix.Services.DataObjects;

	[DataContract]
	public class ListMarketInformationResponseDTO
	{
		[DataMember]
		public ApiMarketInformationDTO[] MarketInformation { get; set; }
	}
}
