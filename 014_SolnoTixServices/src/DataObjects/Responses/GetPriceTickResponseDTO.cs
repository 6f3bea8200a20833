/*
 * Response carrying an array of price tick objects.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract()]
    public class GetPriceTickResponseDTO
    {
        [DataMember()]
        public PriceTickDTO[] PriceTicks { get; set; }
    }
}
