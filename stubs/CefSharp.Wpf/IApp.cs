// Stand-in for CefSharp (CefSharp.Wpf): the application handler given to Cef.Initialize.
namespace CefSharp
{
    /// <summary>
    /// Application-wide handlers of the browser process.
    /// </summary>
    public interface IApp
    {
    }
}
