/*
 * Exposes what the terminal was started with: launch type, credentials or session, target server
 * and several switches. IsValid and GetErrorMessage report whether the arguments were accepted,
 * and GetCommandLineHelp produces help text for a given schema.
 */
using SolnoTix.Services.Server;

namespace SolnoTix.TerminalModule.Services.CommandLine
{
    public interface ICommandLineService
    {
        LaunchType LaunchType { get; }
        string UserName { get; }
        string Password { get; }
        string Session { get; }
        bool IsValid { get; }
        bool VirtualizationDisabled { get; }
        bool PerformanceEnabled { get; }
        ServerInfo Server { get; }
        bool IsVersionCheck { get; }
        bool RestartIsPending { get; }

        string GetErrorMessage();

        bool UseFakePriceProvider { get; }

        string GetCommandLineHelp(string schema);
    }
}
