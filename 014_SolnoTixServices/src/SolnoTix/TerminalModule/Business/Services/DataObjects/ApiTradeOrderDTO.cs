/*
 * Extends the base order contract with a last-changed UTC timestamp and an array of managed trade
 * orders.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;
    using SolnoTix.Services.DataObjects;

    [DataContract]
    public class ApiTradeOrderDTO : ApiOrderDTO
    {
        [DataMember]
        public System.DateTime LastChangedDateTimeUTC { get; set; }

        [DataMember]
        public ManagedTradeOrderDTO[] ManagedTrades { get; set; }
    }
}
