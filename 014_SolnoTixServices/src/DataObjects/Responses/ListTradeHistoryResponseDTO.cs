/*
 * Trade history response, with a second array holding supplemental open orders.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract()]
    public class ListTradeHistoryResponseDTO
    {
        [DataMember()]
        public ApiTradeHistoryDTO[] TradeHistory { get; set; }

        [DataMember()]
        public ApiTradeHistoryDTO[] SupplementalOpenOrders { get; set; }

        /// <summary>
        /// Both arrays start empty rather than null, so code filling the object can append or read
        /// them without null checks.
        /// </summary>
        public ListTradeHistoryResponseDTO()
        {
            TradeHistory = new ApiTradeHistoryDTO[] { };
            SupplementalOpenOrders = new ApiTradeHistoryDTO[] { };
        }
    }
}
