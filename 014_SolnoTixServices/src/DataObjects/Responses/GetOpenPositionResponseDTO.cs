/*
 * Response that wraps a single open position object for the caller.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract()]
    public class GetOpenPositionResponseDTO
    {
        [DataMember()]
        public ApiOpenPositionDTO OpenPosition { get; set; }
    }
}
