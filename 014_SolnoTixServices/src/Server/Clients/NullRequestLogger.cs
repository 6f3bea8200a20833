/*
 * Request logger that discards every message exchange it receives.
 */
namespace SolnoTix.Services.Server.Clients
{
    public class NullRequestLogger : IRequestLogger
    {
        public void Info(MessageExchangeLogData message)
        {
        }
    }
}
