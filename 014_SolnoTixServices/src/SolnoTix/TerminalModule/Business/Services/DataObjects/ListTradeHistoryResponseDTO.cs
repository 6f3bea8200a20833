/*
 * Trade history response with two arrays of the same history type: the history itself and
 * supplemental open orders.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ListTradeHistoryResponseDTO
    {
        [DataMember]
        public ApiTradeHistoryDTO[] TradeHistory { get; set; }

        [DataMember]
        public ApiTradeHistoryDTO[] SupplementalOpenOrders { get; set; }

        public ListTradeHistoryResponseDTO()
        {
            // Both arrays start empty, so responses built in code carry no null arrays.
            TradeHistory = new ApiTradeHistoryDTO[0];
            SupplementalOpenOrders = new ApiTradeHistoryDTO[0];
        }
    }
}
