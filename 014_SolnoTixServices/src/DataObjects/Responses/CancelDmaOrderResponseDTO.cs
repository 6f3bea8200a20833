/*
 * Extends the common DMA response with a cancel result: the client order id of the cancel, a
 * success flag, the reject reason text and the execution report of the cancelled order.
 */
using System.Runtime.Serialization;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class CancelDmaOrderResponseDTO : DmaResponseDTO
    {
        [DataMember]
        public string CancelClientOrderId { get; set; }

        [DataMember]
        public bool CancelSuccess { get; set; }

        [DataMember]
        public string CancelRejectReason { get; set; }

        [DataMember]
        public DmaOrderDTO CancelledExecutionReport { get; set; }
    }
}
