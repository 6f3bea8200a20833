/*
 * Request wrapping a collection of KPI measure entries, each a timestamped metric name, value and
 * unit.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class ApiStatisticsPerformanceRequestDTO
    {
        [DataMember()]
        public ICollection<KpiMeasuresRequestDTO> ProfileEntry { get; set; }
    }
}
