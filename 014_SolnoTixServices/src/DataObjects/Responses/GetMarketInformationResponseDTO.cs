/*
 * Wraps the information for one market.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class GetMarketInformationResponseDTO
    {
        [DataMember]
        public ApiMarketInformationDTO MarketInformation { get; set; }
    }
}
