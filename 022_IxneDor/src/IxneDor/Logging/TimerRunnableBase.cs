using System;
using System.Threading;
using IxneDor.Interfaces;

namespace IxneDor.Logging
{
    /// <summary>
    /// Base of the runnables that do their work every <see cref="Interval"/> milliseconds on a
    /// thread-pool timer. A tick starts only after the previous one finished.
    /// </summary>
    public abstract class TimerRunnableBase : IRunnable, IDisposable
    {
        private readonly object _syncRoot = new object();
        private Timer _timer;
        private bool _isActive;

        /// <summary>
        /// Initializes the runnable; the interval is set later, before <see cref="ActivateTimer"/>.
        /// </summary>
        protected TimerRunnableBase(ILogger logger)
            : this(logger, 0)
        {
        }

        /// <summary>
        /// Initializes the runnable with its interval in milliseconds.
        /// </summary>
        protected TimerRunnableBase(ILogger logger, int interval)
        {
            this.Logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.Interval = interval;
        }

        /// <summary>
        /// Gets or sets the interval between ticks in milliseconds; applied by <see cref="ActivateTimer"/>.
        /// </summary>
        protected int Interval { get; set; }

        /// <summary>
        /// Gets the logger.
        /// </summary>
        protected ILogger Logger { get; }

        /// <summary>
        /// Starts the ticks.
        /// </summary>
        public virtual void Start()
        {
            this.ActivateTimer();
        }

        /// <summary>
        /// Stops the ticks; a tick that is running finishes.
        /// </summary>
        public virtual void Stop()
        {
            lock (this._syncRoot)
            {
                this._isActive = false;
                this._timer?.Dispose();
                this._timer = null;
            }
        }

        /// <summary>
        /// Stops the ticks.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stops the ticks; subclasses release their resources here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Stop();
            }
        }

        /// <summary>
        /// (Re)starts the ticks with the current <see cref="Interval"/>; an interval of zero or less stops them.
        /// </summary>
        protected void ActivateTimer()
        {
            lock (this._syncRoot)
            {
                this._isActive = this.Interval > 0;
                if (!this._isActive)
                {
                    this._timer?.Dispose();
                    this._timer = null;
                    return;
                }

                if (this._timer == null)
                {
                    this._timer = new Timer(this.OnTick);
                }

                this._timer.Change(this.Interval, Timeout.Infinite);
            }
        }

        /// <summary>
        /// The work done on each tick, on a thread-pool thread.
        /// </summary>
        protected abstract void OnTimerElapsed();

        private void OnTick(object state)
        {
            try
            {
                this.OnTimerElapsed();
            }
            catch (Exception ex)
            {
                this.Logger.Error(ex);
            }

            lock (this._syncRoot)
            {
                if (this._isActive && this._timer != null)
                {
                    this._timer.Change(this.Interval, Timeout.Infinite);
                }
            }
        }
    }
}
