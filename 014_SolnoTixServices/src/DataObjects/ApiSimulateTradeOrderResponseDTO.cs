/*
 * Data contract for the outcome of a simulated trade. It carries its own status and reason code,
 * cash and margin figures that set the simulated total requirement beside the actual one, and an
 * array of ApiSimulateOrderResponseDTO results with one status set per order.
 */
using System.Runtime.Serialization;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ApiSimulateTradeOrderResponseDTO
    {
        [DataMember]
        public InstructionStatus Status { get; set; }

        [DataMember]
        public int StatusReason { get; set; }

        [DataMember]
        public decimal SimulatedCash { get; set; }

        [DataMember]
        public decimal SimulatedTotalMarginRequirement { get; set; }

        [DataMember]
        public decimal ActualTotalMarginRequirement { get; set; }

        [DataMember]
        public int CurrencyId { get; set; }

        [DataMember]
        public ApiSimulateOrderResponseDTO[] Orders { get; set; }
    }
}
