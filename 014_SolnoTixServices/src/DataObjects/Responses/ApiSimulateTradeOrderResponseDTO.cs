/*
 * Returns the outcome of a simulated trade order: status and numeric reason, simulated cash,
 * simulated and actual total margin requirements, a currency id and per-order simulation results.
 */
using System.Runtime.Serialization;
using SolnoTix;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.DataObjects.Responses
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
