/*
 * Returns the outcome of a simulated order as an instruction status plus a numeric status reason.
 */
using SolnoTix.Services.Enums;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class ApiSimulateOrderResponseDTO
    {
        [DataMember]
        public InstructionStatus Status { get; set; }
        [DataMember]
        public int StatusReason { get; set; }
    }
}
