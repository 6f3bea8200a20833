/*
 * Wraps a WPF DispatcherTimer behind IDispatcherTimer and forwards each member to it. Tick
 * handlers therefore run on the dispatcher thread that built the wrapper, and the sender they
 * receive is the inner DispatcherTimer, not the wrapper.
 */
namespace GALVENO.Services.Time
{
    using System;
    using System.Windows.Threading;

    /// <summary>
    /// IDispatcherTimer over WPF's DispatcherTimer of the thread that creates it.
    /// </summary>
    public class CiDispatcherTimer : IDispatcherTimer
    {
        /// <summary>
        /// Built together with the wrapper, so it binds to the current thread's dispatcher; create
        /// the wrapper on the UI thread.
        /// </summary>
        private readonly DispatcherTimer _timer = new DispatcherTimer();

        /// <inheritdoc/>
        public event EventHandler Tick
        {
            add { this._timer.Tick += value; }
            remove { this._timer.Tick -= value; }
        }

        /// <inheritdoc/>
        public TimeSpan Interval
        {
            get { return this._timer.Interval; }
            set { this._timer.Interval = value; }
        }

        /// <inheritdoc/>
        public bool IsEnabled => this._timer.IsEnabled;

        /// <inheritdoc/>
        public void Start()
        {
            this._timer.Start();
        }

        /// <inheritdoc/>
        public void Stop()
        {
            this._timer.Stop();
        }
    }
}
