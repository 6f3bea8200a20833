/*
 * Declares stopping or aborting one measurement identified by a Guid ticket.
 */
using System;

namespace SolnoTix.Services.Performance
{
    public interface IKpiMultipleServiceBase
    {
        void Stop(Guid ticket);
        void Abort(Guid ticket);
    }
}
