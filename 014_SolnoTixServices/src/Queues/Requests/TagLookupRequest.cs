/*
 * Fetches market information tag lookups with one parameterless secured call to TagLookup and
 * returns the response unchanged. Every instance sets AttempCount to 6 after the base constructor,
 * which receives the session manager, logger and server registry.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using SolnoTix.Services.DataObjects.Responses;
    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;
    using IxneDor.Logging;

    public class TagLookupRequest : SecuredRequest<MarketInformationTagLookupResponseDTO>
    {
        public TagLookupRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry) 
        {
            AttempCount = 6;
        }
        
        protected override MarketInformationTagLookupResponseDTO InvokeService(IFenvaRexService client)
        {
            return client.TagLookup();
        }
    }
}
