// Stand-in for CefSharp (CefSharp.Wpf): the host of a browser.
namespace CefSharp
{
    /// <summary>
    /// The window side of a browser.
    /// </summary>
    public interface IBrowserHost
    {
        /// <summary>
        /// Gives or takes keyboard focus.
        /// </summary>
        void SendFocusEvent(bool setFocus);
    }
}
