/*
 * Reports search timings through the base single-action service, under the search metric name set
 * in the constructor.
 */
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Server.Clients;

namespace SolnoTix.Services.Performance
{
    public class KpiSearchService : BaseKpiActionService, IKpiSearchService
    {
        public KpiSearchService(ITradingApiService tradingApi) : base(tradingApi)
        {
            MetricName = Constants.KpiMetricNames.Search;
        }
    }
}
