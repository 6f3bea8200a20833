/*
 * Response returning the id of the watchlist that was saved.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract()]
    public class ApiSaveWatchlistResponseDTO
    {
        [DataMember()]
        public int WatchlistId { get; set; }
    }
}
