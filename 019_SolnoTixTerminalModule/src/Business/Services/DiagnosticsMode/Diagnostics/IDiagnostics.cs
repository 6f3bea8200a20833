/*
 * Start and stop contract for a diagnostics tool with untyped settings; the dispatcher variant
 * adds a settable path.
 */
namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics
{
    public interface IDiagnostics
    {
        void Start(object settings);
        void Stop();
    }

    public interface IDispatcherDiagnostics : IDiagnostics
    {
        string Path { get; set; }
    }
}
