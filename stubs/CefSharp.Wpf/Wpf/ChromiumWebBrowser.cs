// Stand-in for CefSharp (CefSharp.Wpf): the WPF browser control. There is no browser engine here: the control keeps the address
// and handlers it is given and shows the address; no page is loaded, so no load event is raised.
namespace CefSharp.Wpf
{
    using System;
    using System.Windows.Controls;

    /// <summary>
    /// The browser control.
    /// </summary>
    public class ChromiumWebBrowser : ContentControl, IWpfWebBrowser, IDisposable
    {
        private string address;

        /// <summary>
        /// Raised when a frame finished loading.
        /// </summary>
        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        /// <summary>
        /// The address to show.
        /// </summary>
        public string Address
        {
            get => this.address;
            set
            {
                this.address = value;
                this.Content = new TextBlock { Text = value };
            }
        }

        /// <summary>
        /// Handler of downloads.
        /// </summary>
        public IDownloadHandler DownloadHandler { get; set; }

        /// <summary>
        /// Handler of the context menu.
        /// </summary>
        public IContextMenuHandler MenuHandler { get; set; }

        /// <summary>
        /// Handler of popups and closing.
        /// </summary>
        public ILifeSpanHandler LifeSpanHandler { get; set; }

        /// <summary>
        /// Whether Dispose has been called.
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// No browser instance is created here, so this is null.
        /// </summary>
        public IBrowser GetBrowser() => null;

        /// <summary>
        /// Releases the control.
        /// </summary>
        public void Dispose()
        {
            this.IsDisposed = true;
        }
    }
}
