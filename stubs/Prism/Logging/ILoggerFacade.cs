// Stand-in for Prism.Core: Prism.Logging.ILoggerFacade.
namespace Prism.Logging
{
    /// <summary>
    /// The logger Prism writes to; the application adapts it to its own logger.
    /// </summary>
    public interface ILoggerFacade
    {
        /// <summary>
        /// Writes a message with its category and priority.
        /// </summary>
        void Log(string message, Category category, Priority priority);
    }
}
