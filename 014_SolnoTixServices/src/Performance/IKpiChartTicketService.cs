/*
 * Adds a parameterless Start that returns the Guid ticket later passed to Stop or Abort.
 */
using SolnoTix.Services.Enums;
using System;

namespace SolnoTix.Services.Performance
{
    public interface IKpiChartTicketService : IKpiMultipleServiceBase
    {
        Guid Start();
    }
}
