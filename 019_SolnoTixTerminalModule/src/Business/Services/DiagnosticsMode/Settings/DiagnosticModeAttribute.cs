using System;

namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Settings
{
    /// <summary>
    /// Names the diagnostic modes (a combination of <see cref="DiagnosticMode"/> flags) that switch
    /// a diagnostics setting on.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DiagnosticModeAttribute : Attribute
    {
        public DiagnosticModeAttribute(DiagnosticMode mode)
        {
            Mode = mode;
        }

        public DiagnosticMode Mode { get; }
    }
}
