/*
 * Request contract identifying by id the watchlist to delete.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;
    
    [DataContract]
    public class ApiDeleteWatchlistRequestDTO
    {
        [DataMember]
        public int WatchlistId { get; set; }
    }
}
