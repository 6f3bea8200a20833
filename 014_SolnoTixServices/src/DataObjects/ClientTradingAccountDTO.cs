/*
 * Data contract for one of a client's trading accounts: its id, code, name and an integer product
 * type id.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ClientTradingAccountDTO
    {
        [DataMember]
        public int TradingAccountId { get; set; }

        [DataMember]
        public string TradingAccountCode { get; set; }

        [DataMember]
        public int ProductTypeId { get; set; }

        [DataMember]
        public string TradingAccountName { get; set; }
    }
}
