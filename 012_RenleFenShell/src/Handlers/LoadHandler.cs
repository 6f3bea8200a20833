/*
 * Once a page stops loading, this handler sends a focus event to the browser host so the page
 * receives keyboard input. Its other load callbacks do nothing.
 */
namespace RenleFen.Shell.Handlers
{
    using CefSharp;

    public class LoadHandler : ILoadHandler
    {
        public void OnLoadingStateChange(IWebBrowser browserControl, LoadingStateChangedEventArgs loadingStateChangedArgs)
        {
            if (!loadingStateChangedArgs.IsLoading)
            {
                browserControl.GetBrowser().GetHost().SendFocusEvent(true);
            }
        }

        public void OnFrameLoadStart(IWebBrowser browserControl, FrameLoadStartEventArgs frameLoadStartArgs)
        {
        }

        public void OnFrameLoadEnd(IWebBrowser browserControl, FrameLoadEndEventArgs frameLoadEndArgs)
        {
        }

        public void OnLoadError(IWebBrowser browserControl, LoadErrorEventArgs loadErrorArgs)
        {
        }
    }
}
