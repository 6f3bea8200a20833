/*
 * One performance metric entry: a UTC timestamp plus a name, value and unit, all three held as
 * strings rather than numbers.
 */
using System;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class KpiMeasuresRequestDTO
    {
        [DataMember()]
        public DateTime TimeStampUTC { get; set; }

        [DataMember()]
        public string MetricName { get; set; }

        [DataMember()]
        public string MetricValue { get; set; }

        [DataMember()]
        public string MetricUnit { get; set; }
    }
}
