// Stand-in for CefSharp (CefSharp.Wpf): the browser's handler of how downloads are handled.
namespace CefSharp
{
    /// <summary>
    /// Handler of how downloads are handled, set on the browser control.
    /// </summary>
    public interface IDownloadHandler
    {
    }
}
