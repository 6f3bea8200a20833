namespace GALVENO.Services.Logging
{
    using IxneDor.Logging;

    /// <summary>
    /// A log named after the class that writes to it.
    /// </summary>
    public interface INamedLogger : ILogger
    {
    }
}
