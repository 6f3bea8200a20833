/*
 * Contract for an object that displays client messages; Show takes no arguments and returns
 * nothing.
 */
namespace SolnoTix.TerminalModule.Business.ClientMessages
{
    public interface IClientMessageViewer
    {
        void Show();
    }
}
