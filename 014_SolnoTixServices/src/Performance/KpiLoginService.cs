/*
 * Reports login timings through the base single-action service, under the login metric name set in
 * the constructor.
 */
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Server.Clients;

namespace SolnoTix.Services.Performance
{
    public class KpiLoginService : BaseKpiActionService, IKpiLoginService
    {
        public KpiLoginService(ITradingApiService tradingApi) : base(tradingApi)
        {
            MetricName = Constants.KpiMetricNames.Login;
        }
    }
}
