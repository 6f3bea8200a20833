/*
 * Request pairing a client account id with the watchlist object to save for that account.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class ApiSaveWatchlistRequestDTO
    {
        [DataMember()]
        public int ClientAccountId { get; set; }

        [DataMember()]
        public ApiClientAccountWatchlistDTO Watchlist { get; set; }
    }
}
