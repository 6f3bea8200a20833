/*
 * Data contract for a managed client: account id, client code, UTC start and end dates, and the
 * client's trading accounts.
 */
using System;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ManagedClientDTO
    {
        [DataMember]
        public int ClientAccountId { get; set; }

        [DataMember]
        public string ClientCode { get; set; }

        [DataMember]
        public DateTime StartDateUtc { get; set; }

        [DataMember]
        public DateTime EndDateUtc { get; set; }

        [DataMember]
        public ClientTradingAccountDTO[] TradingAccounts { get; set; }
    }
}
