/*
 * Response contract listing markets, each an id and a name.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
	using System.Runtime.Serialization;

	[DataContract]
	public class ListCfdMarketsResponseDTO
    {
        [DataMember]
        public MarketDTO[] Markets { get; set; }
    }
}
