/*
 * Reports whether a watchlist delete request removed the watchlist.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class ApiDeleteWatchlistResponseDTO
    {
        [DataMember]
        public bool Deleted { get; set; }
    }
}
