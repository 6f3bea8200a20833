/*
 * Maps a settings flag to a streamer adapter type; it can be repeated, so one flag can select
 * several adapters in ClientLevelLoggingDiagnostics.
 */
using System;

namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Settings
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public sealed class LightStreamerAdapterAttribute : Attribute
    {
        public LightStreamerAdapterAttribute(Type adapter)
        {
            Adapter = adapter;
        }

        public Type Adapter { get; }
    }
}
