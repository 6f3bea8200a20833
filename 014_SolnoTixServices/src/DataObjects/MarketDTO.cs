/*
 * Minimal market description with an id, a name and an optional weighting, exposed to shared code
 * through IMarketBaseInfo.
 */
using SolnoTix.Interfaces;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class MarketDTO : IMarketBaseInfo
    {        
        [DataMember]
        public int MarketId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int? Weighting { get; set; }
    }
}
