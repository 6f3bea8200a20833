/*
 * Response listing the active orders as an array of objects.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract()]
    public class ListActiveOrdersResponseDTO
    {
        [DataMember()]
        public ApiActiveOrderDTO[] ActiveOrders { get; set; }
    }
}
