/*
 * Abstraction for starting tasks and for waiting on a group of tasks with a cancellation token.
 */
namespace GALVENO.Services.Execution
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    public interface ITaskRunner
    {
        Task RunTask(Func<Task> function);
        Task RunTask(Action action);
        Task RunTask(Action action, CancellationToken token);
        Task WhenAll(CancellationToken token, params Task[] tasks);
    }
}
