using System;
using GALVENO.Services;

namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// A unit of work that a request processor takes from a queue, executes and then disposes.
    /// </summary>
    public interface IRequest : IDisposable
    {
        /// <summary>
        /// Runs the request on the processor's thread; results go back through the dispatcher.
        /// </summary>
        void Execute(IDispatcher dispatcher);
    }
}
