/*
 * Declares a disposable processor that is initialised for each open position.
 */
using System;

namespace SolnoTix.Services.Portfolio.Positions
{
    public interface IPnlProcessor : IDisposable
    {
        void InitPosition(OpenPosition position);
    }
}
