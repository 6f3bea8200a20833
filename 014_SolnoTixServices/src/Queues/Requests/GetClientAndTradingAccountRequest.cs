/*
 * Fetches the client and trading account information with one secured GetClientAndTradingAccount
 * call made in InvokeService, returning the response unchanged. Each instance uses a fixed
 * 20-second timeout and an AttempCount of 6.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using System;
    using SolnoTix.Services.DataObjects.Responses;
    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;
    using IxneDor.Logging;

    public class GetClientAndTradingAccountRequest : SecuredRequest<AccountInformationResponseDTO>
    {
        /// <summary>
        /// TimeSpan(0, 0, 20) takes hours, minutes and seconds, so this is 20 seconds. Being static
        /// readonly, one value is shared by all instances.
        /// </summary>
        private static readonly TimeSpan DefaultTimeount = new TimeSpan(0, 0, 20);
        protected override TimeSpan Timeout
        {
            get { return DefaultTimeount; }
        }

        public GetClientAndTradingAccountRequest(
            ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
            // This runs after the base constructor, so it replaces any AttempCount value set
            // there.
            AttempCount = 6;
        }

        protected override AccountInformationResponseDTO InvokeService(IFenvaRexService client)
        {
            return client.GetClientAndTradingAccount();
        }
    }
}
