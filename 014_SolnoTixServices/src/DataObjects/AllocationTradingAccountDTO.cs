/*
 * Data contract linking a trading account to an allocation, with an optional record id and
 * whole-number risk multiplier and allocation ratio.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class AllocationTradingAccountDTO
    {
        [DataMember]
        public int? Id { get; set; }


        [DataMember]
        public int TradingAccountId { get; set; }


        [DataMember]
        public int RiskMultiplier { get; set; }


        [DataMember]
        public int AllocationRatio { get; set; }
    }
}
