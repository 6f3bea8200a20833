/*
 * Requests one system lookup by name for a given culture through the secured service. Callers set
 * Lookup and CultureId before InvokeService runs, and both go straight to GetSystemLookup.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using SolnoTix.Services.DataObjects.Responses;
    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;
    using SolnoTix.TerminalModule.Business.Services.DataObjects;
    using IxneDor.Logging;

    public class GetLookupsRequest : SecuredRequest<ApiLookupResponseDTO>
    {
        public int CultureId { get; set; }

        public string Lookup { get; set; }

        public GetLookupsRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
            AttempCount = 6;
        }
        
        protected override ApiLookupResponseDTO InvokeService(IFenvaRexService client)
        {
            // CultureId is sent as a decimal string, so 1033 becomes "1033".
            return client.GetSystemLookup(Lookup, CultureId.ToString());
        }
    }
}
