// Stand-in for CefSharp (CefSharp.Wpf): the WPF browser control's interface.
namespace CefSharp.Wpf
{
    /// <summary>
    /// A browser control for WPF.
    /// </summary>
    public interface IWpfWebBrowser : IWebBrowser
    {
    }
}
