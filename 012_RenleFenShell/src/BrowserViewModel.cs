/*
 * Holds the WPF Chromium browser control that the main window shows. The control is created with
 * the view model, but it is only configured when PostInit runs. PostInit sets its start address,
 * attaches the download, context-menu and life-span handlers, and makes it take focus after each
 * frame load. Replacing Browser raises PropertyChanged through Notifiable.
 */
namespace RenleFen.Shell
{
    using CefSharp.Wpf;

    using RenleFen.Shell.Handlers;

    internal class BrowserViewModel : Notifiable
    {
        public IWpfWebBrowser Browser
        {
            get => _browser;
            set => Set(ref _browser, value);
        }

        private readonly string _startUrl;

        private IWpfWebBrowser _browser = new ChromiumWebBrowser();

        public BrowserViewModel(string url)
        {
            _startUrl = url;
        }

        /// <summary>
        /// FrameLoadEnd can arrive on a CEF thread, because the message loop is multithreaded, so
        /// Focus is queued onto the control's dispatcher. A disposed control is skipped.
        /// </summary>
        private void Browser_FrameLoadEnd(object sender, CefSharp.FrameLoadEndEventArgs e)
        {
            var browser = sender as ChromiumWebBrowser;

            if (browser == null)
            {
                return;
            }

            if (!browser.IsDisposed)
            {
                browser.Dispatcher.BeginInvoke(
                    new System.Action(
                        () => 
                            {
                                browser.Focus();
                            }));
            }
        }

        public void PostInit()
        {
            // If Browser holds a different IWpfWebBrowser implementation, PostInit returns without
            // setting the address or any handlers.
            if (!(_browser is ChromiumWebBrowser browser))
            {
                return;
            }

            browser.Address = _startUrl;

            browser.DownloadHandler = new CustomDownloadHandler();
            browser.MenuHandler = new CustomContextHandler();
            browser.LifeSpanHandler = new CustomLifeSpanHandler();
            browser.FrameLoadEnd += Browser_FrameLoadEnd;
        }
    }
}
