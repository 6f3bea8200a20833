/*
 * Supplies a single client message in the shared IClientMessage shape, with no method to show it.
 */
namespace SolnoTix.TerminalModule.Business.ClientMessages
{
    public interface IPiiMessageProvider
    {
        IClientMessage GetMessage();
    }
}
