// Stand-in for CefSharp (CefSharp.Wpf): the event data when a load failed.
namespace CefSharp
{
    using System;

    /// <summary>
    /// Data of the event raised when a load failed.
    /// </summary>
    public class LoadErrorEventArgs : EventArgs
    {
    }
}
