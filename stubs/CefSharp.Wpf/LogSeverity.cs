// Stand-in for CefSharp (CefSharp.Wpf): how much the browser process writes to its log.
namespace CefSharp
{
    /// <summary>
    /// Log levels of the browser process.
    /// </summary>
    public enum LogSeverity
    {
        /// <summary>Default level.</summary>
        Default,
        /// <summary>Everything.</summary>
        Verbose,
        /// <summary>Information and above.</summary>
        Info,
        /// <summary>Warnings and above.</summary>
        Warning,
        /// <summary>Errors and above.</summary>
        Error,
        /// <summary>Nothing.</summary>
        Disable = 99,
    }
}
