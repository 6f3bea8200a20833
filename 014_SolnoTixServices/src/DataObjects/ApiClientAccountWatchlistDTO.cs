/*
 * Describes one watchlist and its ordered market items, using camel-case names on the wire. The
 * copy constructor builds a new watchlist object that shares the source's Items array rather than
 * copying its elements.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ApiClientAccountWatchlistDTO
    {
        [DataMember(Name = "watchlistId")]
        public int WatchlistId { get; set; }

        [DataMember(Name = "watchlistDescription")]
        public string WatchlistDescription { get; set; }

        [DataMember(Name = "displayOrder")]
        public int DisplayOrder { get; set; }

        /// <summary>
        /// Starts with an empty Items array, so a new watchlist enumerates as empty rather than
        /// null.
        /// </summary>
        public ApiClientAccountWatchlistDTO()
        {
            // empty array by default
            Items = new ApiClientAccountWatchlistItemDTO[0];
        }

        /// <summary>
        /// A null source throws NullReferenceException. Items is the same array instance, so
        /// changing an element through one watchlist shows in the other.
        /// </summary>
        public ApiClientAccountWatchlistDTO(ApiClientAccountWatchlistDTO source)
        {
            DisplayOrder = source.DisplayOrder;
            WatchlistDescription = source.WatchlistDescription;
            WatchlistId = source.WatchlistId;
            Items = source.Items;
        }

        [DataMember(Name = "items")]
        public ApiClientAccountWatchlistItemDTO[] Items { get; set; }
    }
}
