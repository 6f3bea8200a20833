/*
 * Allocation entry extended with the trading account's name and code; allocation profiles hold
 * their entries as this type.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ProfileTradingAccountDTO : AllocationTradingAccountDTO
    {
        [DataMember]
        public string TradingAccountName { get; set; }

        [DataMember]
        public string TradingAccountCode { get; set; }
    }
}
