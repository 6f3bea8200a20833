/*
 * Runs each queued request on a thread-pool thread rather than on the processor's own thread. Its
 * queue is the one injected under the name "PellaLixRequestQueue".
 */
#region

using System.Threading;
using IxneDor.Interfaces;
using SolnoTix.Services.Queues.Requests;
using LightInject;

#endregion

namespace SolnoTix.Services.Queues
{
    public class MultiThreadRequestProcessor : RequestProcessor
    {
        public MultiThreadRequestProcessor(
            [Inject("PellaLixRequestQueue")] IRequestQueue queue,
            IRequestProcessorLogger logger,
            IDispatcher dispatcher)
            : base(queue, logger, dispatcher)
        {
        }

        protected override void ProcessRequest(IRequest request)
        {
            // The request is handed to the thread pool and this method returns at once, so several
            // requests can run at the same time. The callback is the ProcessRequest overload that
            // takes an object, not this method.
            ThreadPool.QueueUserWorkItem(ProcessRequest, request);
        }
    }
}
