namespace SolnoTix.Services.Queues
{
    using IxneDor.Logging;

    /// <summary>
    /// The log of the request processors.
    /// </summary>
    public interface IRequestProcessorLogger : ILogger
    {
    }
}
