/*
 * Holds a named, ordered watchlist and its market items, convertible to and from the API DTO;
 * IsSystem marks the built-in lists.
 */
using IxneDor.Collections;
using IxneDor.Extensions;
using SolnoTix.Services.DataObjects;

namespace SolnoTix.Services.Markets
{
    public class Watchlist
    {
        public string Name { get; set; }
        public int Id { get; internal set; }
        public int DisplayOrder { get; }
        public bool IsSystem { get; }

        public ApiClientAccountWatchlistItemDTO[] Items { get; set; }

        /// <summary>
        /// Starts with an empty item array rather than null.
        /// </summary>
        public Watchlist()
        {
            Items = ArrayUtility<ApiClientAccountWatchlistItemDTO>.Empty;
        }

        internal Watchlist(string name, int id, int displayOrder, ApiClientAccountWatchlistItemDTO[] items, bool isSystem = false)
        {
            Name = name;
            Id = id;
            DisplayOrder = displayOrder;
            Items = items;
            IsSystem = isSystem;
        }

        internal Watchlist(ApiClientAccountWatchlistDTO dto)
        {
            Name = dto.WatchlistDescription;
            Id = dto.WatchlistId;
            DisplayOrder = dto.DisplayOrder;
            Items = dto.Items;
        }

        /// <summary>
        /// Copies Name, Id, DisplayOrder and the Items array reference, so both share one array;
        /// IsSystem is not copied and stays false.
        /// </summary>
        public Watchlist(Watchlist dto)
        {
            Name = dto.Name;
            Id = dto.Id;
            DisplayOrder = dto.DisplayOrder;
            Items = dto.Items;
        }

        /// <summary>
        /// IsSystem has no DTO field and is not carried over.
        /// </summary>
        public ApiClientAccountWatchlistDTO ToDto()
        {
            return new ApiClientAccountWatchlistDTO
            {
                DisplayOrder = DisplayOrder,
                Items = Items,
                WatchlistDescription = Name,
                WatchlistId = Id
            };
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
