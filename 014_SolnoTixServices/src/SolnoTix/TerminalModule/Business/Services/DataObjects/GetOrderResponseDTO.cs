/*
 * Order lookup response with separate slots for a trade order and a stop-limit order; either may
 * be null.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;
    using SolnoTix.Services.DataObjects;

    [DataContract]
    public class GetOrderResponseDTO
    {
        [DataMember]
        public ApiTradeOrderDTO TradeOrder { get; set; }

        [DataMember]
        public ApiStopLimitOrderDTO StopLimitOrder { get; set; }
    }
}
