/*
 * Runs an ITimer callback on a System.Threading.Timer, on thread-pool threads. Init only stores
 * the settings. Start creates the timer on first use and arms it, Stop disarms it but keeps it for
 * a later Start, and Dispose releases it so that the next Start creates a new one.
 */
using System;
using System.Threading;

namespace IxneDor.Diagnostics
{
    /// <summary>
    /// An <see cref="ITimer"/> on a thread-pool timer.
    /// </summary>
    public class CiTimer : ITimer, IDisposable
    {
        private Timer _timer;
        private int _dueTime;
        private int _period;
        private Action _callback;

        /// <inheritdoc />
        public void Init(int dueTime, int period, Action callback)
        {
            this._dueTime = dueTime;
            this._period = period;
            this._callback = callback;
        }

        /// <inheritdoc />
        public void Start()
        {
            if (this._timer == null)
            {
                this._timer = new Timer(this.OnTimer);
            }

            // A period of zero or less becomes Timeout.Infinite, which makes the timer one-shot;
            // each Start counts the delay again from now.
            this._timer.Change(this._dueTime, this._period > 0 ? this._period : Timeout.Infinite);
        }

        /// <inheritdoc />
        public void Stop()
        {
            this._timer?.Change(Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Stops the timer for good.
        /// </summary>
        public void Dispose()
        {
            this._timer?.Dispose();
            this._timer = null;
        }

        private void OnTimer(object state)
        {
            this._callback?.Invoke();
        }
    }
}
