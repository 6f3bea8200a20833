/*
 * Describes a market tag with camel-case wire names. The explicit MarketId returns the tag id, so
 * a tag can be handled as basic market info. The tag type travels as a raw int behind the TagType
 * property.
 */
using System.Runtime.Serialization;
using SolnoTix.Interfaces;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ApiMarketTagDTO : IMarketBaseInfo
    {
        [DataMember(Name = "marketTagId")]
        public int MarketTagId { get; set; }
        int IMarketBaseInfo.MarketId { get { return MarketTagId; } }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "type")]
        private int _type;

        [DataMember(Name = "weighting")]
        public int? Weighting { get; set; }

        public TagType Type { get { return (TagType)_type; } set { _type = (int)value; } }
    }
}
