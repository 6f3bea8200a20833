/*
 * Extends the common DMA response with the execution reports of active DMA orders.
 */
using System.Runtime.Serialization;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class ListActiveDmaOrdersResponseDTO : DmaResponseDTO
    {
        [DataMember]
        public DmaOrderDTO[] ExecutionReports { get; set; }
    }
}
