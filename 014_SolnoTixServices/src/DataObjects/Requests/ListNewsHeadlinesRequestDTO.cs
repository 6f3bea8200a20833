/*
 * Filter for news headlines by source, category, market id or name, RIC code and culture, with an
 * optional result cap. Every numeric filter is nullable, so unused ones can stay null.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class ListNewsHeadlinesRequestDTO
    {
        [DataMember()]
        public string Source { get; set; }

        [DataMember()]
        public string Category { get; set; }

        [DataMember()]
        public int? MarketId { get; set; }

        [DataMember()]
        public string MarketName { get; set; }

        [DataMember()]
        public string RicCode { get; set; }

        [DataMember()]
        public int? MaxResults { get; set; }

        [DataMember()]
        public int? CultureId { get; set; }
    }
}
