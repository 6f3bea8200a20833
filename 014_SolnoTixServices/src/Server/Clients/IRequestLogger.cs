/*
 * Declares info-level logging of one message exchange record.
 */
using SolnoTix.Services.Portfolio;

namespace SolnoTix.Services.Server.Clients
{
    public interface IRequestLogger
    {
        void Info(MessageExchangeLogData message);
    }
}
