/*
 * Holds market search results and starts with an empty array, so an instance created in code
 * always has a non-null Markets list.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class MarketInformationSearchWithoutTagsResponseDTO
    {
        public MarketInformationSearchWithoutTagsResponseDTO()
        {
            this.Markets = new ApiMarketInformationDTO[0];
        }

        [DataMember]
        public ApiMarketInformationDTO[] Markets { get; set; }
    }
}
