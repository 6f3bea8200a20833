/*
 * Response with one slot for a trade order and another for a stop/limit order.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract()]
    public class GetOrderResponseDTO
    {
        [DataMember()]
        public ApiTradeOrderDTO TradeOrder { get; set; }

        [DataMember()]
        public ApiStopLimitOrderDTO StopLimitOrder { get; set; }
    }
}
