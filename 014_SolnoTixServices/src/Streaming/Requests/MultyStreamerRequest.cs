/*
 * Defines a streaming request bound to an IMultyStreamer; all of its behaviour comes from
 * StreamingRequestBase.
 */
#region

using IxneDor.Logging;
using SolnoTix.Services.Server;

#endregion

namespace SolnoTix.Services.Streaming.Requests
{
    public class MultyStreamerRequest : StreamingRequestBase
    {
        public MultyStreamerRequest(IMultyStreamer streamer, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(streamer, loggerFacade, serverRegistry)
        {
        }
    }
}
