/*
 * Response listing the open positions it returns, as an array of objects.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract()]
    public class ListOpenPositionsResponseDTO
    {
        [DataMember()]
        public ApiOpenPositionDTO[] OpenPositions { get; set; }
    }
}
