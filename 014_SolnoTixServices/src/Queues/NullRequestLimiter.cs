/*
 * Limiter that never delays: the wait is always zero and invocations are not recorded.
 */
using System;

namespace SolnoTix.Services.Queues
{
    internal class NullRequestLimiter : IRequestLimiter
    {
        public TimeSpan GetWaitSpan()
        {
            return TimeSpan.Zero;
        }

        public void RegisterInvoke()
        {
        }
    }
}
