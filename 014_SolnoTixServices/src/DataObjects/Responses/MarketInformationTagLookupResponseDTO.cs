/*
 * Tag lookup response. Tags goes on the wire under the lower-case name "tags" and starts as an
 * empty array.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract()]
    public class MarketInformationTagLookupResponseDTO
    {
        [DataMember(Name = "tags")]
        public ApiPrimaryMarketTagDTO[] Tags { get; set; }

        public MarketInformationTagLookupResponseDTO()
        {
            Tags = new ApiPrimaryMarketTagDTO[0];
        }
    }
}
