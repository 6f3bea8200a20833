/*
 * Minimal serialized market reference that carries only the id and name required by the base
 * market interface.
 */
using System.Runtime.Serialization;
using SolnoTix.Interfaces;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ApiMarketDTO : IMarketBaseInfo
    {
        [DataMember]
        public int MarketId { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
