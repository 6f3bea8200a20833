/*
 * Three on/off switches for internal logging, each offered in the Standard, UI and ServerSide
 * diagnostic modes through the combined DiagnosticMode flags.
 */
namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Settings
{
    public class InternalLoggingSettings
    {
        [DiagnosticMode(DiagnosticMode.Standard | DiagnosticMode.UI | DiagnosticMode.ServerSide)]
        public bool Trace { get; set; }

        [DiagnosticMode(DiagnosticMode.Standard | DiagnosticMode.UI | DiagnosticMode.ServerSide)]
        public bool GoogleAnalytics { get; set; }

        [DiagnosticMode(DiagnosticMode.Standard | DiagnosticMode.UI | DiagnosticMode.ServerSide)]
        public bool Requests { get; set; }
    }
}
