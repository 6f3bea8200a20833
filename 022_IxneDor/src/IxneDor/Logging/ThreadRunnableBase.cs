using System;
using GALVENO.Services.Execution;
using IxneDor.Interfaces;

namespace IxneDor.Logging
{
    /// <summary>
    /// Base of the runnables that loop on a thread of their own: <see cref="Process"/> runs, then the
    /// thread sleeps <see cref="SleepInterval"/> milliseconds, until Stop.
    /// </summary>
    public abstract class ThreadRunnableBase : IRunnable, IDisposable
    {
        /// <summary>
        /// How long Stop waits for the loop to end before aborting the thread.
        /// </summary>
        private static readonly TimeSpan StopTimeout = TimeSpan.FromSeconds(10);

        private readonly string _name;
        private readonly IThreadService _threadService;
        private IThread _thread;

        /// <summary>
        /// Initializes the runnable; the thread gets the name.
        /// </summary>
        protected ThreadRunnableBase(string name, IThreadService threadService)
        {
            this._name = name;
            this._threadService = threadService ?? throw new ArgumentNullException(nameof(threadService));
        }

        /// <summary>
        /// Gets the pause between two runs of <see cref="Process"/> in milliseconds.
        /// </summary>
        protected abstract int SleepInterval { get; }

        /// <summary>
        /// Gets whether Stop was called and the loop is ending.
        /// </summary>
        protected bool IsStopping { get; private set; }

        /// <summary>
        /// Starts the loop thread; does nothing when it runs already.
        /// </summary>
        public virtual void Start()
        {
            if (this._thread != null)
            {
                return;
            }

            this.IsStopping = false;
            this._thread = this._threadService.CreateThread(this.Loop, this._name);
            this._thread.Start();
        }

        /// <summary>
        /// Ends the loop and waits for the thread.
        /// </summary>
        public virtual void Stop()
        {
            var thread = this._thread;
            if (thread == null)
            {
                return;
            }

            this.IsStopping = true;
            if (!thread.Join(StopTimeout))
            {
                thread.Abort();
            }

            thread.Dispose();
            this._thread = null;
        }

        /// <summary>
        /// Stops the loop.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stops the loop; subclasses release their resources here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Stop();
            }
        }

        /// <summary>
        /// One run of the work.
        /// </summary>
        protected abstract void Process();

        /// <summary>
        /// Runs the action and returns whether it succeeded; an exception is written to the logger when one is given.
        /// </summary>
        protected bool Invoke(Action action, ILogger logger = null)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception ex)
            {
                logger?.Error(ex);
                return false;
            }
        }

        private void Loop()
        {
            while (!this.IsStopping)
            {
                this.Invoke(this.Process);
                if (!this.IsStopping)
                {
                    this._threadService.Sleep(this.SleepInterval);
                }
            }
        }
    }
}
