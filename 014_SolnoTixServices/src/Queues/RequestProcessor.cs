/*
 * Runs queued requests on a dedicated background thread. Start creates the thread, which loops
 * taking requests from the injected queue and passing each to ProcessRequest. The base class
 * executes each request inline, so requests run one at a time in queue order; the multithread
 * subclass hands each one to the thread pool instead. Stop raises a flag, wakes the queue so a
 * blocked Dequeue returns, and joins the thread. Every request is executed with the shared
 * dispatcher and logged at start, end and failure.
 */
using System;
using System.Threading;
using IxneDor.Interfaces;
using IxneDor.Logging;
using GALVENO.Services;
using SolnoTix.Services.Queues.Requests;
using JetBrains.Annotations;
using LightInject;

namespace SolnoTix.Services.Queues
{
    /// <summary>
    /// Takes requests off the PellaLixRequestQueue on one thread but runs each one on a thread-pool
    /// thread. Requests can overlap, while the queue's limiter still paces how fast they are taken.
    /// </summary>
    public class MultithreadRequestProcessor : RequestProcessor
    {
        public MultithreadRequestProcessor([Inject("PellaLixRequestQueue"), NotNull] IRequestQueue queue,
            [NotNull] IRequestProcessorLogger logger, IDispatcher dispatcher)
            : base(queue, logger, dispatcher)
        {
        }

        /// <summary>
        /// Passes the request as the pool callback's state, and the object overload below unwraps
        /// it. After Stop, work already handed to the pool can still be running.
        /// </summary>
        protected override void ProcessRequest(IRequest request)
        {
            ThreadPool.QueueUserWorkItem(ProcessRequest, request);
        }
    }

    public class RequestProcessor : IRunnable
    {
        /// <summary>
        /// Checked by the loop after each iteration; true only while Stop is waiting for the thread
        /// to finish.
        /// </summary>
        private bool _isStoping;
        private Thread _processingThread;
        private readonly IRequestQueue _queue;
        private readonly ILogger _logger;
        private readonly IDispatcher _dispatcher;

        /// <summary>
        /// Null unless a subclass sets it. When set, it is applied before the thread starts,
        /// because a thread's apartment cannot be changed once it runs.
        /// </summary>
        protected ApartmentState? ApartmentState { get; set; }

        public RequestProcessor([Inject("SingleThreadRequestQueue"), NotNull] IRequestQueue queue,
            [NotNull] IRequestProcessorLogger logger, IDispatcher dispatcher)
        {
            if (queue == null)
            {
                throw new ArgumentNullException("queue");
            }

            if (logger == null)
            {
                throw new ArgumentNullException("logger");
            }

            _queue = queue;
            _logger = logger;
            _dispatcher = dispatcher;
        }

        public void Start()
        {
            // A second Start without an intervening Stop throws; after Stop clears the thread,
            // Start can be called again.
            if (_processingThread != null)
            {
                throw new InvalidOperationException("Request processor can't be started twice");
            }

            _processingThread = new Thread(ThreadProcedure)
            {
                IsBackground = true,
                Name = GetType().Name
            };
            if (ApartmentState.HasValue)
            {
                _processingThread.SetApartmentState(ApartmentState.Value);
            }

            _processingThread.Start();
        }

        public void Stop()
        {
            if (_processingThread == null)
            {
                throw new InvalidOperationException("Request processor can't stopped without starting");
            }

            if (_isStoping)
            {
                return;
            }

            // Wakeup releases a Dequeue blocked on an empty queue so the loop can see the flag and
            // end; without it, Join could wait until the next request arrives.
            _isStoping = true;
            _queue.Wakeup();
            _processingThread.Join();
            _processingThread = null;
            _isStoping = false;
        }

        private void ThreadProcedure()
        {
            do
            {
                try
                {
                    _logger.Debug("Try get request");
                    IRequest request = _queue.Dequeue();
                    if (request == null)
                    {
                        _logger.Debug("No request");
                        // In a do-while, continue jumps to the stop check, so an empty wakeup ends
                        // the loop when stopping and otherwise tries again.
                        continue;
                    }

                    ProcessRequest(request);
                }
                catch (Exception ex)
                {
                    // Failures from the queue or from ProcessRequest are logged and the loop keeps
                    // running.
                    _logger.Error("Fail get request", ex);
                }
            } while (!_isStoping);
        }

        protected virtual void ProcessRequest(IRequest request)
        {
            ExecuteRequest(request);
        }

        /// <summary>
        /// Matches the thread pool's callback signature; any state that is not a request is
        /// ignored.
        /// </summary>
        protected virtual void ProcessRequest(object state)
        {
            IRequest request = state as IRequest;
            if (request == null)
            {
                return;
            }

            ExecuteRequest(request);
        }

        /// <summary>
        /// Exceptions are logged, never rethrown. Dispose runs whether or not Execute succeeds.
        /// </summary>
        protected void ExecuteRequest(IRequest request)
        {
            var requestType = request.GetType().Name;
            try
            {
                _logger.Info("Start request {0}", requestType);

                try
                {
                    request.Execute(_dispatcher);
                }
                finally
                {
                    request.Dispose();
                }

                _logger.Info("End request {0}", requestType);
            }
            catch (Exception ex)
            {
                _logger.Error("Fail request {0}\n {1}", requestType, ex);
            }
        }
    }
}
