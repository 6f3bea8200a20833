namespace IxneDor.Interfaces
{
    /// <summary>
    /// A service that runs between Start and Stop; the application starts every registered one.
    /// </summary>
    public interface IRunnable
    {
        /// <summary>
        /// Starts the work.
        /// </summary>
        void Start();

        /// <summary>
        /// Stops the work.
        /// </summary>
        void Stop();
    }
}
