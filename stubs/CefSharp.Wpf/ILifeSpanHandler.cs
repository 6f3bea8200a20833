// Stand-in for CefSharp (CefSharp.Wpf): the browser's handler of how popups and closing are handled.
namespace CefSharp
{
    /// <summary>
    /// Handler of how popups and closing are handled, set on the browser control.
    /// </summary>
    public interface ILifeSpanHandler
    {
    }
}
