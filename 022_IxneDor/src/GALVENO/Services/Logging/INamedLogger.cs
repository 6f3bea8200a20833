using IxneDor.Logging;

namespace GALVENO.Services.Logging
{
    /// <summary>
    /// A logger writing under a name of its own, so its output can be routed separately.
    /// </summary>
    public interface INamedLogger : ILogger
    {
    }
}
