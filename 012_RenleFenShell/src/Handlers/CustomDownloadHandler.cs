namespace RenleFen.Shell.Handlers
{
    using CefSharp;

    /// <summary>
    /// The browser's download handler of the shell.
    /// </summary>
    public class CustomDownloadHandler : IDownloadHandler
    {
    }
}
