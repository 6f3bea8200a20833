/*
 * Three connection states; Disconnected is the default value 0.
 */
namespace SolnoTix.TerminalModule.ViewModels
{
    public enum ConnectionStatus
    {
        Disconnected,
        Offline,
        Online
    };
}
