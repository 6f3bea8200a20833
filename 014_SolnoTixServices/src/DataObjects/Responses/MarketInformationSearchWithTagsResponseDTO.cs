/*
 * Market search result holding matching markets and tags. The constructor starts both as empty
 * arrays, so an unfilled result carries lists rather than nulls.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract()]
    public class MarketInformationSearchWithTagsResponseDTO
    {
        [DataMember()]
        public ApiMarketDTO[] Markets { get; set; }

        [DataMember()]
        public ApiMarketTagDTO[] Tags { get; set; }

        public MarketInformationSearchWithTagsResponseDTO()
        {
            Markets = new ApiMarketDTO[0];
            Tags = new ApiMarketTagDTO[0];
        }
    }
}
