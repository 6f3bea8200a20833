/*
 * Declares an assembly-internal limiter that exposes a wait span and registers each invocation.
 */
using System;

namespace SolnoTix.Services.Queues
{
    internal interface IRequestLimiter
    {
        TimeSpan GetWaitSpan();
        void RegisterInvoke();
    }
}
