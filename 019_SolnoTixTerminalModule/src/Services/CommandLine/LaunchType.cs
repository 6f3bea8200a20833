/*
 * Kinds of startup: normal, with parameters, with a given session, or showing command-line help.
 */
namespace SolnoTix.TerminalModule.Services.CommandLine
{
    public enum LaunchType
    {
        Normal,
        Parameterized,
        SessionSpecified,
        CommandLineHelp
    }
}
