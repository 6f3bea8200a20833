// Stand-in for CefSharp (CefSharp.Wpf): the event data when a frame started loading.
namespace CefSharp
{
    using System;

    /// <summary>
    /// Data of the event raised when a frame started loading.
    /// </summary>
    public class FrameLoadStartEventArgs : EventArgs
    {
    }
}
