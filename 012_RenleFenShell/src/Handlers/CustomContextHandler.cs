namespace RenleFen.Shell.Handlers
{
    using CefSharp;

    /// <summary>
    /// The browser's context menu handler of the shell.
    /// </summary>
    public class CustomContextHandler : IContextMenuHandler
    {
    }
}
