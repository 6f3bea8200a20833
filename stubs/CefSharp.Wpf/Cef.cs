// Stand-in for CefSharp (CefSharp.Wpf): the browser process.
namespace CefSharp
{
    /// <summary>
    /// Starts the browser process. There is no browser engine here, so nothing is started.
    /// </summary>
    public static class Cef
    {
        /// <summary>
        /// Starts the browser process; true (there is no process to fail here).
        /// </summary>
        public static bool Initialize(CefSettings settings, bool performDependencyCheck, IApp cefApp)
        {
            return true;
        }
    }
}
