// Stand-in for Prism.Core: Prism.Logging.Category.
namespace Prism.Logging
{
    /// <summary>
    /// Kind of a log entry.
    /// </summary>
    public enum Category
    {
        /// <summary>Debug entry.</summary>
        Debug,

        /// <summary>Exception entry.</summary>
        Exception,

        /// <summary>Information entry.</summary>
        Info,

        /// <summary>Warning entry.</summary>
        Warn
    }
}
