// Stand-in for CefSharp (CefSharp.Wpf): the event data when a frame finished loading.
namespace CefSharp
{
    using System;

    /// <summary>
    /// Data of the event raised when a frame finished loading.
    /// </summary>
    public class FrameLoadEndEventArgs : EventArgs
    {
    }
}
