/*
 * Starts and stops a diagnostics session from given settings, exposing whether it is active and
 * its settings.
 */
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Settings;

namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode
{
    public interface IDiagnosticsService
    {
        void Start(DiagnosticsSettings settings);
        void Stop();
        bool IsActive { get; }
        DiagnosticsSettings DiagnosticsSettings { get; }
    }
}
