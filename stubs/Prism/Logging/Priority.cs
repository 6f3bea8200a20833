// Stand-in for Prism.Core: Prism.Logging.Priority.
namespace Prism.Logging
{
    /// <summary>
    /// Priority of a log entry.
    /// </summary>
    public enum Priority
    {
        /// <summary>No priority.</summary>
        None = 0,

        /// <summary>High priority.</summary>
        High = 1,

        /// <summary>Medium priority.</summary>
        Medium,

        /// <summary>Low priority.</summary>
        Low
    }
}
