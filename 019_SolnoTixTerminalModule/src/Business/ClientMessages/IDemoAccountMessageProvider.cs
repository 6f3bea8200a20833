/*
 * Supplies a client message and can also show it directly, unlike IPiiMessageProvider, which only
 * returns one.
 */
namespace SolnoTix.TerminalModule.Business.ClientMessages
{
    public interface IDemoAccountMessageProvider
    {
        IClientMessage GetMessage();
        void ShowMessage();
    }
}
