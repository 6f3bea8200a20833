/*
 * A single price observed at one time, serialized as a date and a decimal price.
 */
using System;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class PriceTickDTO
    {
        [DataMember]
        public DateTime TickDate { get; set; }

        [DataMember]
        public decimal Price { get; set; }
    }
}
