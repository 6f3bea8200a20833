/*
 * Requests information for a set of markets by their ids, optionally tied to one trading account;
 * a null TradingAccountId leaves the account unspecified.
 */
using IxneDor;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ListMarketInformationRequestDTO
    {        
        [DataMember]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "SanitizeObject requires arrays (not enumerable)")]
        public int[] MarketIds { get; set; }
        [DataMember]
        public int? TradingAccountId { get; set; }
    }
}
