/*
 * Logger for request processing, created under the logger name RequestProcessor.
 */
using GALVENO.Services.Logging;

namespace SolnoTix.Services.Queues
{
    public class RequestProcessorLogger : LoggerBase, IRequestProcessorLogger
    {
        public RequestProcessorLogger()
            : base("RequestProcessor")
        {
        }
    }
}
