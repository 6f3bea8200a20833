// Stand-in for CefSharp (CefSharp.Wpf): a browser instance.
namespace CefSharp
{
    /// <summary>
    /// One browser instance.
    /// </summary>
    public interface IBrowser
    {
        /// <summary>
        /// The host of this browser.
        /// </summary>
        IBrowserHost GetHost();
    }
}
