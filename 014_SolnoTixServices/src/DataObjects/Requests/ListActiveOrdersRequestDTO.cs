/*
 * Request for active orders; the trading account and the result cap are both nullable, so either
 * may be omitted.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class ListActiveOrdersRequestDTO
    {
        [DataMember()]
        public int? TradingAccountId { get; set; }

        [DataMember()]
        public int? MaxResults { get; set; }
    }
}
