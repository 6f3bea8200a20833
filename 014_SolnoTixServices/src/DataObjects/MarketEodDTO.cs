/*
 * Carries a market's Eod unit as text and an optional whole-number amount.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class MarketEodDTO
    {        
        [DataMember]
        public string MarketEodUnit { get; set; }
        [DataMember]
        public int? MarketEodAmount { get; set; }
    }
}
