/*
 * Flag modes with one bit each, so several can be combined by bitwise OR.
 */
namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Settings
{
    [System.Flags]
    public enum DiagnosticMode
    {
        Standard = 0b0001,
        UI = 0b0010,
        ServerSide = 0b0100,
        Custom = 0b1000,
    }
}
