// Stand-in for CefSharp (CefSharp.Wpf): the browser's handler of the page's context menu.
namespace CefSharp
{
    /// <summary>
    /// Handler of the page's context menu, set on the browser control.
    /// </summary>
    public interface IContextMenuHandler
    {
    }
}
