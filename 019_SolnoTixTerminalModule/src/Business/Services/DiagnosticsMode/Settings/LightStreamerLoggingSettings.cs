/*
 * Groups the Lightstreamer diagnostics. ClientLevelLogging holds the per-adapter flags for
 * ClientLevelLoggingDiagnostics and is created in the constructor, and the LightStreamers flag
 * drives ApplicationLevelLoggingDiagnostics, as the DiagnosticsType attributes link them.
 */
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics;

namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Settings
{
    public class LightStreamerLoggingSettings
    {
        public LightStreamerLoggingSettings()
        {
            ClientLevelLogging = new LightStreamers();
        }

        [DiagnosticsType(typeof(ClientLevelLoggingDiagnostics))]
        public LightStreamers ClientLevelLogging { get; set; }

        [DiagnosticMode(DiagnosticMode.Standard | DiagnosticMode.ServerSide)]
        [DiagnosticsType(typeof(ApplicationLevelLoggingDiagnostics))]
        public bool LightStreamers { get; set; }
    }
}
