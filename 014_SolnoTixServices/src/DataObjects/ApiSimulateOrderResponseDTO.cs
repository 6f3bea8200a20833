/*
 * Data contract for one simulated order's result: an InstructionStatus plus an integer reason
 * code, both serialized.
 */
using System.Runtime.Serialization;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.DataObjects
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
