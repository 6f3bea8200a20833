/*
 * Data contract for an order as held by one trading account: order id, quantity, the account's id,
 * code and name, and its last change time in UTC.
 */
using System;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ManagedTradeOrderDTO
    {
        [DataMember]
        public DateTime LastChangedDateTimeUTC { get; set; }

        [DataMember]
        public int OrderId { get; set; }

        [DataMember]
        public decimal Quantity { get; set; }

        [DataMember]
        public int TradingAccountId { get; set; }

        [DataMember]
        public string TradingAccountCode { get; set; }

        [DataMember]
        public string TradingAccountName { get; set; }
    }
}
