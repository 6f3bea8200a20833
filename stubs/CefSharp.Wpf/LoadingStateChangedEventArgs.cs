// Stand-in for CefSharp (CefSharp.Wpf): the event data when loading started or stopped.
namespace CefSharp
{
    using System;

    /// <summary>
    /// Data of the event raised when loading started or stopped.
    /// </summary>
    public class LoadingStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public LoadingStateChangedEventArgs(bool isLoading)
        {
            this.IsLoading = isLoading;
        }

        /// <summary>
        /// Whether the page is still loading.
        /// </summary>
        public bool IsLoading { get; }
    }
}
