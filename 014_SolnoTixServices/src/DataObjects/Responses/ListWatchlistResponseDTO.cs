/*
 * Watchlists of one client account. Its wire names are lower camel case, and the watchlist array
 * starts empty rather than null.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract()]
    public class ListWatchlistResponseDTO
    {
        public ListWatchlistResponseDTO()
        {
            ClientAccountWatchlists = new ApiClientAccountWatchlistDTO[0];
        }

        [DataMember(Name = "clientAccountId")]
        public int ClientAccountId { get; set; }

        [DataMember(Name = "clientAccountWatchlists")]
        public ApiClientAccountWatchlistDTO[] ClientAccountWatchlists { get; set; }
    }
}
