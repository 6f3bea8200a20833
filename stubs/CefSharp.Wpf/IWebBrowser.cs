// Stand-in for CefSharp (CefSharp.Wpf): a browser control.
namespace CefSharp
{
    /// <summary>
    /// A control that shows a browser.
    /// </summary>
    public interface IWebBrowser
    {
        /// <summary>
        /// The address shown.
        /// </summary>
        string Address { get; }

        /// <summary>
        /// The browser instance, or null before it is created.
        /// </summary>
        IBrowser GetBrowser();
    }
}
