/*
 * Wraps information for several markets.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class ListMarketInformationResponseDTO
    {
        [DataMember]
        public ApiMarketInformationDTO[] MarketInformation { get; set; }
    }
}
