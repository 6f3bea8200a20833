/*
 * Response listing CFD markets as an array of market objects.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract()]
    public class ListCfdMarketsResponseDTO
    {
        [DataMember()]
        public ApiMarketDTO[] Markets { get; set; }
    }
}
