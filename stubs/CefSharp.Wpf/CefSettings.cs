// Stand-in for CefSharp (CefSharp.Wpf): the settings the browser process starts with.
namespace CefSharp
{
    using System.Collections.Generic;

    /// <summary>
    /// Settings given to Cef.Initialize.
    /// </summary>
    public class CefSettings
    {
        /// <summary>
        /// Folder of the browser cache.
        /// </summary>
        public string CachePath { get; set; }

        /// <summary>
        /// Whether the browser runs its own message loop thread.
        /// </summary>
        public bool MultiThreadedMessageLoop { get; set; }

        /// <summary>
        /// Command-line switches for the browser process.
        /// </summary>
        public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Whether pages are rendered off screen.
        /// </summary>
        public bool WindowlessRenderingEnabled { get; set; }

        /// <summary>
        /// File of the browser log.
        /// </summary>
        public string LogFile { get; set; }

        /// <summary>
        /// Level of the browser log.
        /// </summary>
        public LogSeverity LogSeverity { get; set; }

        /// <summary>
        /// Port for remote debugging; 0 is off.
        /// </summary>
        public int RemoteDebuggingPort { get; set; }
    }
}
