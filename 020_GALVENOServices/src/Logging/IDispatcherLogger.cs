namespace GALVENO.Services.Logging
{
    using IxneDor.Logging;

    /// <summary>
    /// The log of the UI dispatcher's operations.
    /// </summary>
    public interface IDispatcherLogger : ILogger
    {
    }
}
