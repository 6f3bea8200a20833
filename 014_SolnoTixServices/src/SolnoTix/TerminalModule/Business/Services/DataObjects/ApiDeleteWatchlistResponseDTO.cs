/*
 * Response contract reporting through a single flag whether the watchlist was deleted.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;
    
    [DataContract]
    public class ApiDeleteWatchlistResponseDTO
    {
        [DataMember]
        public bool Deleted { get; set; }
    }
}
