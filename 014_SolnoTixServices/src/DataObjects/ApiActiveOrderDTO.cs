/*
 * Data contract for an active order, with a slot for a trade order, a slot for a stop/limit order
 * and an integer type id.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ApiActiveOrderDTO
    {
        [DataMember]
        public ApiTradeOrderDTO TradeOrder { get; set; }

        [DataMember]
        public ApiStopLimitOrderDTO StopLimitOrder { get; set; }

        [DataMember]
        public int TypeId { get; set; }
    }
}
