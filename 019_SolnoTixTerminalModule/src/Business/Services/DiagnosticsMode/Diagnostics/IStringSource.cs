/*
 * A named value that GetValue reads on demand as a string.
 */
namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics
{
    public interface IStringSource
    {
        string Name { get; }

        string GetValue();
    }
}
