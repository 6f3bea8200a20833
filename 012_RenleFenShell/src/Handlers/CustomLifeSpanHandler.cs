namespace RenleFen.Shell.Handlers
{
    using CefSharp;

    /// <summary>
    /// The handler of the browser's life span (pop-ups and closing) in the shell.
    /// </summary>
    public class CustomLifeSpanHandler : ILifeSpanHandler
    {
    }
}
