using System.Diagnostics;

namespace IxneDor.Core
{
    /// <summary>
    /// Lets an action through at most once per interval: <see cref="CanDo"/> is true when the
    /// interval has passed since it was last true.
    /// </summary>
    public class FrequencyLimiter
    {
        private readonly long _intervalMilliseconds;
        private readonly Stopwatch _stopwatch = new Stopwatch();

        /// <summary>
        /// Initializes the limiter with the least interval in milliseconds.
        /// </summary>
        public FrequencyLimiter(int intervalMilliseconds)
        {
            this._intervalMilliseconds = intervalMilliseconds;
        }

        /// <summary>
        /// Gets whether the action may run now; when true, the interval starts again from now.
        /// </summary>
        public bool CanDo
        {
            get
            {
                if (this._stopwatch.IsRunning && this._stopwatch.ElapsedMilliseconds < this._intervalMilliseconds)
                {
                    return false;
                }

                this._stopwatch.Restart();
                return true;
            }
        }
    }
}
