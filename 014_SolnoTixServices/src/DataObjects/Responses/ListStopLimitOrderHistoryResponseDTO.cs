/*
 * Response listing stop/limit order history entries as an array of objects.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract()]
    public class ListStopLimitOrderHistoryResponseDTO
    {
        [DataMember()]
        public ApiStopLimitOrderHistoryDTO[] StopLimitOrderHistory { get; set; }
    }
}
