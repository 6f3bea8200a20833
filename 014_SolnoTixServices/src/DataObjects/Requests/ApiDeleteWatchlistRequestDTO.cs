/*
 * Request that names, by its integer id, the single watchlist to delete.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class ApiDeleteWatchlistRequestDTO
    {
        [DataMember()]
        public int WatchlistId { get; set; }
    }
}
