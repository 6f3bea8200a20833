/*
 * Response contract returning the id of the saved watchlist.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;
    
    [DataContract]
    public class ApiSaveWatchlistResponseDTO
    {
        [DataMember]
        public int WatchlistId { get; set; }
    }
}
