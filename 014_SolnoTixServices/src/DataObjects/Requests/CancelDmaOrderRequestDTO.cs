/*
 * Request identifying a DMA order to cancel by market id and client order id, plus a separate
 * cancel client order id. The trading account id is nullable, so it may be left out.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class CancelDmaOrderRequestDTO
    {
        [DataMember()]
        public int MarketId { get; set; }
        
        [DataMember()]
        public int? TradingAccountId { get; set; }

        [DataMember()]
        public string ClientOrderId { get; set; }

        [DataMember()]
        public string CancelClientOrderId { get; set; }

    }
}
