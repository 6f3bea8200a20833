/*
 * Holds one market entry of a watchlist: its watchlist and market ids, display position and market
 * details. Weighting has no DataMember, so it is not serialized.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ApiClientAccountWatchlistItemDTO
    {
        [DataMember(Name = "watchlistId")]
        public int WatchlistId { get; set; }

        [DataMember(Name = "marketId")]
        public int MarketId { get; set; }

        [DataMember(Name = "displayOrder")]
        public int DisplayOrder { get; set; }

        [DataMember(Name = "marketInformation")]
        public ApiMarketInformationDTO MarketInformation { get; set; }

        public int? Weighting { get; set; }
    }
}
