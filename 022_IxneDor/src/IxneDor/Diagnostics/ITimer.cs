using System;

namespace IxneDor.Diagnostics
{
    /// <summary>
    /// A timer that runs a callback after a delay and then, if a period is set, again every period.
    /// </summary>
    public interface ITimer
    {
        /// <summary>
        /// Sets the delay and the period in milliseconds (a period of zero runs the callback once per
        /// Start) and the callback.
        /// </summary>
        void Init(int dueTime, int period, Action callback);

        /// <summary>
        /// Starts (or restarts) the timer.
        /// </summary>
        void Start();

        /// <summary>
        /// Stops the timer.
        /// </summary>
        void Stop();
    }
}
