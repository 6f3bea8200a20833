// Stand-in for CefSharp (CefSharp.Wpf): the handler of page loading.
namespace CefSharp
{
    /// <summary>
    /// Told when loading starts, ends or fails.
    /// </summary>
    public interface ILoadHandler
    {
        /// <summary>
        /// Loading started or stopped.
        /// </summary>
        void OnLoadingStateChange(IWebBrowser browserControl, LoadingStateChangedEventArgs loadingStateChangedArgs);

        /// <summary>
        /// A frame started loading.
        /// </summary>
        void OnFrameLoadStart(IWebBrowser browserControl, FrameLoadStartEventArgs frameLoadStartArgs);

        /// <summary>
        /// A frame finished loading.
        /// </summary>
        void OnFrameLoadEnd(IWebBrowser browserControl, FrameLoadEndEventArgs frameLoadEndArgs);

        /// <summary>
        /// A load failed.
        /// </summary>
        void OnLoadError(IWebBrowser browserControl, LoadErrorEventArgs loadErrorArgs);
    }
}
