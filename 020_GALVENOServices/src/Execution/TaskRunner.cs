/*
 * Forwards each call to Task.Run, except WhenAll, which waits on either all the tasks or the
 * token.
 */
namespace GALVENO.Services.Execution
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Threading.Tasks;

    using Nito.AsyncEx;

    /// <summary>
    /// This class wraps Task methods to improve testability of services that use Tasks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TaskRunner : ITaskRunner
    {
        public Task RunTask(Func<Task> function)
        {
            return Task.Run(function);
        }

        public Task RunTask(Action action)
        {
            return Task.Run(action);
        }

        public Task RunTask(Action action, CancellationToken token)
        {
            return Task.Run(action, token);
        }

        public Task WhenAll(CancellationToken token, params Task[] tasks)
        {
            // WhenAny completes once all tasks finish or the token is cancelled, whichever comes
            // first. Its task succeeds either way, so awaiting it does not rethrow task failures
            // or the cancellation, and the tasks keep running.
            return Task.WhenAny(Task.WhenAll(tasks), Task.Delay(Timeout.Infinite, token));
        }
    }
}
