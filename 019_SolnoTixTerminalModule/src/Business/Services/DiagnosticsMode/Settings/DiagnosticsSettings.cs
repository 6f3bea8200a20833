/*
 * Groups the diagnostics switches and nested logging settings, each tagged with attributes naming
 * the diagnostic modes it belongs to and the diagnostics type tied to it. The constructor creates
 * both nested settings objects, so a new instance never starts with them null.
 */
namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Settings
{

	using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics;

	public class DiagnosticsSettings
	{
	    /// <summary>
	    /// Unlike the properties below, this one carries no mode or type attributes.
	    /// </summary>
	    public LightStreamerLoggingSettings LightStreamer { get; set; }

	    /// <summary>
	    /// The mode values are OR-combined, so one switch is listed under several modes at once.
	    /// </summary>
	    [DiagnosticModeAttribute(DiagnosticMode.Standard | DiagnosticMode.ServerSide), DiagnosticsType(typeof(WcfDiagnostics))]
		public bool Wcf { get; set; }

        [DiagnosticModeAttribute(DiagnosticMode.Standard | DiagnosticMode.UI | DiagnosticMode.ServerSide), DiagnosticsType(typeof(InternalLoggingDiagnostics))]
        public InternalLoggingSettings InternalLogging { get; set; }

		[DiagnosticModeAttribute(DiagnosticMode.Standard | DiagnosticMode.UI | DiagnosticMode.ServerSide), DiagnosticsType(typeof(ActiveWindowControlTreeDiagnostics))]
		public bool ActiveWindowControlTree { get; set; }

		[DiagnosticModeAttribute(DiagnosticMode.Standard | DiagnosticMode.UI), DiagnosticsType(typeof(PerformanceCountersDiagnostics))]
		public bool PerformanceCounters { get; set; }

		[DiagnosticModeAttribute(DiagnosticMode.UI), DiagnosticsType(typeof(DispatcherDiagnostics))]
		public bool DispatcherOperations { get; set; }

		[DiagnosticModeAttribute(DiagnosticMode.Standard | DiagnosticMode.UI), DiagnosticsType(typeof(EnvironmentBackupsDiagnostics))]
		public bool EnvironmentBackups { get; set; }

        /// <summary>
        /// Nested settings are created here, so callers can set their members without a null check.
        /// </summary>
        public DiagnosticsSettings()
        {
            LightStreamer = new LightStreamerLoggingSettings();
            InternalLogging = new InternalLoggingSettings();
        }

	}
}
