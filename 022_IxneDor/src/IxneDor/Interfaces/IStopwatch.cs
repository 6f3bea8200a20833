namespace IxneDor.Interfaces
{
    /// <summary>
    /// Measures the time between Restart and Stop.
    /// </summary>
    public interface IStopwatch
    {
        /// <summary>
        /// Gets the milliseconds measured by the last Stop.
        /// </summary>
        long ElapsedMilliseconds { get; }

        /// <summary>
        /// Starts measuring from now.
        /// </summary>
        void Restart();

        /// <summary>
        /// Stops measuring.
        /// </summary>
        void Stop();
    }
}
