namespace IxneDor.Collections
{
    using System;
    using GALVENO.Services.Execution;
    using IxneDor.Interfaces;

    /// <summary>
    /// A service that, once started, calls <see cref="Process"/> on its own background thread again
    /// and again, pausing <see cref="SleepInterval"/> milliseconds between calls, until stopped.
    /// </summary>
    public abstract class ThreadRunnableBase : IRunnable, IDisposable
    {
        private static readonly TimeSpan StopTimeout = TimeSpan.FromSeconds(5);

        private readonly object _sync = new object();
        private readonly string _name;
        private readonly IThreadService _threadService;
        private IThread _thread;
        private volatile bool _isStopping;

        /// <summary>
        /// Creates the service; <paramref name="name"/> names its thread.
        /// </summary>
        protected ThreadRunnableBase(string name, IThreadService threadService)
        {
            this._name = name;
            this._threadService = threadService;
        }

        /// <summary>
        /// Pause between two <see cref="Process"/> calls, in milliseconds.
        /// </summary>
        protected virtual int SleepInterval => 1000;

        /// <summary>
        /// True from <see cref="Stop"/> until the next <see cref="Start"/>; long work in
        /// <see cref="Process"/> should end early when it is set.
        /// </summary>
        protected bool IsStopping => this._isStopping;

        /// <summary>
        /// Starts the background loop; does nothing when it already runs.
        /// </summary>
        public virtual void Start()
        {
            lock (this._sync)
            {
                if (this._thread != null)
                    return;

                this._isStopping = false;
                this._thread = this._threadService.CreateThread(this.Run, this._name);
                this._thread.Start();
            }
        }

        /// <summary>
        /// Asks the loop to end and waits a few seconds for it.
        /// </summary>
        public virtual void Stop()
        {
            IThread thread;
            lock (this._sync)
            {
                thread = this._thread;
                this._thread = null;
                this._isStopping = true;
            }

            if (thread == null)
                return;

            thread.Join(StopTimeout);
            thread.Dispose();
        }

        /// <summary>
        /// Stops the loop and releases the service.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// One round of the work.
        /// </summary>
        protected abstract void Process();

        /// <summary>
        /// Stops the loop; derived classes release their resources and call the base.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                this.Stop();
        }

        private void Run()
        {
            while (!this._isStopping)
            {
                this.Process();
                if (this._isStopping)
                    break;

                this._threadService.Sleep(this.SleepInterval);
            }
        }
    }
}
