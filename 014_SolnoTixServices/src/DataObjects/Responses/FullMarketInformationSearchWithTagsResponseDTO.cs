/*
 * Data contract pairing ApiMarketInformationDTO results with ApiMarketTagDTO tags.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class FullMarketInformationSearchWithTagsResponseDTO
    {
        [DataMember]
        public ApiMarketInformationDTO[] MarketInformation { get; set; }

        [DataMember]
        public ApiMarketTagDTO[] Tags { get; set; }

        /// <summary>
        /// Both arrays start empty, so an instance built in code can be enumerated without null
        /// checks.
        /// </summary>
        public FullMarketInformationSearchWithTagsResponseDTO()
        {
            MarketInformation = new ApiMarketInformationDTO[0];
            Tags = new ApiMarketTagDTO[0];
        }
    }
}
