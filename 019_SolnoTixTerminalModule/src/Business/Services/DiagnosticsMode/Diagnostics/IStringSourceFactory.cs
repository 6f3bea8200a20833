/*
 * Supplies the performance-counter string sources, each a named value read on demand.
 */
using System.Collections.Generic;

namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics
{
    public interface IStringSourceFactory
    {
        IEnumerable<IStringSource> GetPerformanceCounters();
    }
}
