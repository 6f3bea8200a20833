/*
 * Adds a Start for one KPI metric that returns the Guid ticket used by Stop or Abort.
 */
using System;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.Performance
{
    public interface IKpiMultipleTicketService : IKpiMultipleServiceBase
    {
        Guid Start(KpiMetric metric);
    }
}
