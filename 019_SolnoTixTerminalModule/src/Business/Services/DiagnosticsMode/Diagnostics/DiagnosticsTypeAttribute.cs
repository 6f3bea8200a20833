using System;

namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics
{
    /// <summary>
    /// Names the diagnostics (an <see cref="IDiagnostics"/> type) that a diagnostics setting runs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DiagnosticsTypeAttribute : Attribute
    {
        public DiagnosticsTypeAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }
}
