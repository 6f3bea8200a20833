/*
 * Contract for setting up client messages asynchronously; callers can await the returned task.
 */
using System.Threading.Tasks;

namespace SolnoTix.TerminalModule.Business.ClientMessages
{
    public interface IClientMessagesService
    {
        Task InitializeMessages();
    }
}
