/*
 * Request contract wrapping one full watchlist, including its items, to be saved.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;
    
    [DataContract]
    public class ApiSaveWatchlistRequestDTO
    {
        [DataMember]
        public ApiClientAccountWatchlistDTO Watchlist { get; set; }
    }     
} 
