/*
 * Exposes ticket timing for any KPI metric. Start stores a running stopwatch under a fresh Guid,
 * which the caller later passes to Stop or Abort.
 */
using SolnoTix.Services.Enums;
using SolnoTix.Services.Server.Clients;
using System;

namespace SolnoTix.Services.Performance
{
    public class KpiMultipleTicketService : BaseMultipleKpiActionService, IKpiMultipleTicketService
    {
        public KpiMultipleTicketService(ITradingApiService apiService) : base(apiService)
        {

        }

        public Guid Start(KpiMetric metric)
        {
            var newGuid = Guid.NewGuid();
            StoreTicket(newGuid, metric);
            return newGuid;
        }
    }
}
