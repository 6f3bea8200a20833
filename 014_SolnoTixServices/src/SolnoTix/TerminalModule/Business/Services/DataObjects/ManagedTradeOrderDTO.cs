/*
 * Data contract tying an order id and quantity, with the order's last change time in UTC, to a
 * trading account given by id, code and name.
 */
using System;
using System.Runtime.Serialization;

namespace SolnoTix.TerminalModule.Business.Services.DataObjects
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
