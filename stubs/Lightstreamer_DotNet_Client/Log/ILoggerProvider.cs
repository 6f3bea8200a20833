// Stand-in for the Lightstreamer .NET client (Lightstreamer_DotNet_Client): what hands the client its loggers.
namespace Lightstreamer.DotNet.Client.Log
{
    /// <summary>
    /// Gives the client a logger per category.
    /// </summary>
    public interface ILoggerProvider
    {
        /// <summary>
        /// The logger of a category.
        /// </summary>
        ILogger GetLogger(string category);
    }
}
