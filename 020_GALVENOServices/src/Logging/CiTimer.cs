namespace GALVENO.Services.Logging
{
    using System;
    using System.Threading;

    using IxneDor.Diagnostics;
    using IxneDor.Logging;

    /// <summary>
    /// A thread-pool timer whose callback's exceptions are logged instead of ending the process.
    /// </summary>
    public sealed class CiTimer : ITimer, IDisposable
    {
        private readonly ILogger _logger;
        private readonly Timer _timer;
        private Action _callback;
        private int _period = Timeout.Infinite;
        private int _dueTime = Timeout.Infinite;

        public CiTimer(ILogger logger)
        {
            this._logger = logger;
            this._timer = new Timer(this.OnTimer);
        }

        /// <summary>
        /// Sets the first delay and the period in milliseconds (a period of 0 runs the callback
        /// once per Start) and the callback; the timer runs from Start.
        /// </summary>
        public void Init(int dueTime, int period, Action callback)
        {
            this._period = period <= 0 ? Timeout.Infinite : period;
            this._dueTime = dueTime;
            this._callback = callback;
        }

        public void Start()
        {
            this._timer.Change(this._dueTime, this._period);
        }

        public void Stop()
        {
            this._timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        public void Dispose()
        {
            this._timer.Dispose();
        }

        private void OnTimer(object state)
        {
            try
            {
                this._callback?.Invoke();
            }
            catch (Exception ex)
            {
                this._logger.Warning("Fail in CiTimer \n " + ex);
            }
        }
    }
}
