/*
 * Response listing a client account's watchlists, together with the client account id.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;
    
    [DataContract]
    public class ListWatchlistResponseDTO
    {
        [DataMember]
        public int ClientAccountId { get; set; }

        [DataMember]
        public ApiClientAccountWatchlistDTO[] ClientAccountWatchlists { get; set; }

        public ListWatchlistResponseDTO()
        {
            // Starts empty, so a response built in code with no watchlists has an empty array, not
            // null.
            ClientAccountWatchlists = new ApiClientAccountWatchlistDTO[0];
        }
    }
}
