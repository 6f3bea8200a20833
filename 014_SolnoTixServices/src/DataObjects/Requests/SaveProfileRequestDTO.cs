/*
 * Request to save an allocation profile for a trading account: its names, type id, default flag
 * and allocation entries.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class SaveProfileRequestDTO
    {
        /// <summary>
        /// Unlike the other numbers, the id is nullable, so a request may be sent without one.
        /// </summary>
        [DataMember()]
        public int? Id { get; set; }

        [DataMember()]
        public int TradingAccountId { get; set; }

        [DataMember()]
        public string Name { get; set; }

        [DataMember()]
        public string ProfileName { get; set; }

        [DataMember()]
        public int TypeId { get; set; }

        [DataMember()]
        public bool IsDefault { get; set; }

        [DataMember()]
        public AllocationTradingAccountDTO[] Entries { get; set; }
    }
}
