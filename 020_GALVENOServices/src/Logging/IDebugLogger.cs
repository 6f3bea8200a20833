namespace GALVENO.Services.Logging
{
    using IxneDor.Logging;

    /// <summary>
    /// The log of the diagnostics interception (method calls and their arguments).
    /// </summary>
    public interface IDebugLogger : ILogger
    {
    }
}
