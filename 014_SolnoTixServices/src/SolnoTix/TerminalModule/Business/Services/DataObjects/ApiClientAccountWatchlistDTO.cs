/*
 * Watchlist contract holding an id, description, display order and an array of item contracts; the
 * copy constructor shares the source's Items array rather than cloning it.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;
    
    [DataContract]
    public class ApiClientAccountWatchlistDTO
    {
        [DataMember]
        public int WatchlistId { get; set; }

        [DataMember]
        public string WatchlistDescription { get; set; }

        [DataMember]
        public int DisplayOrder { get; set; }

        [DataMember]
        public ApiClientAccountWatchlistItemDTO[] Items { get; set; }

        public ApiClientAccountWatchlistDTO()
        {
            // Starts Items as an empty array, so a watchlist built in code gets an empty array
            // instead of null.
            Items = new ApiClientAccountWatchlistItemDTO[0];
		}
		
		/// <summary>
		/// Throws NullReferenceException if source is null.
		/// </summary>
		public ApiClientAccountWatchlistDTO(ApiClientAccountWatchlistDTO source)
		{
			DisplayOrder = source.DisplayOrder;
			WatchlistDescription = source.WatchlistDescription;
			WatchlistId = source.WatchlistId;
			Items = source.Items;
		}
    }
}
