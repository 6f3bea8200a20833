/*
 * One market entry in a watchlist, linking a watchlist id to a market id with its position in the
 * display order.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;
    
    [DataContract]
    public class ApiClientAccountWatchlistItemDTO
    {
        [DataMember]
        public int WatchlistId { get; set; }

        [DataMember]
        public int MarketId { get; set; }

        [DataMember]
        public int DisplayOrder { get; set; }
    }
}
