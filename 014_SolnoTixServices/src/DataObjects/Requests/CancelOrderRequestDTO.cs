/*
 * Cancel request that adds an order id to the trading account id, market id and generated Guid
 * inherited from TradingRequestDTO.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class CancelOrderRequestDTO : TradingRequestDTO
    {
        [DataMember()]
        public int OrderId { get; set; }
    }
}
