/*
 * Abstract base for DMA responses, giving each derived response a success flag plus a numeric
 * status reason and its description.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public abstract class DmaResponseDTO
    {
        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public int StatusReasonId { get; set; }

        [DataMember]
        public string StatusReasonDescription { get; set; }
    }
}
