/*
 * Extends the base order contract with a last-changed time, an optional execution time and the
 * managed trades placed under the order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ApiTradeOrderDTO : ApiOrderDTO
    {
        [DataMember]
        public DateTime LastChangedDateTimeUTC { get; set; }
        [DataMember]
        public DateTime? ExecutedDateTimeUTC { get; set; }
        [DataMember]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "SanitizeObject requires arrays (not enumerable)")]
        public ManagedTradeOrderDTO[] ManagedTrades { get; set; }
    }
}
