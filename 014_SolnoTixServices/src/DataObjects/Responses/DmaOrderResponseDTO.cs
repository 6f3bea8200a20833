/*
 * Extends the common DMA response with the execution report of one order.
 */
using System.Runtime.Serialization;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class DmaOrderResponseDTO : DmaResponseDTO
    {
        [DataMember]
        public DmaOrderDTO ExecutionReport { get; set; }
    }
}
