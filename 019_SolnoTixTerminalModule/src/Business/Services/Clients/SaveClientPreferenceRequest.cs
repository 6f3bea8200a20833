using IxneDor.Logging;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;

namespace SolnoTix.TerminalModule.Business.Services.Clients
{
    /// <summary>
    /// Queued request that stores one client preference on the server.
    /// </summary>
    public class SaveClientPreferenceRequest : SecuredRequest<bool>
    {
        /// <summary>
        /// The preference to store.
        /// </summary>
        public ClientPreferenceType PreferenceType { get; set; }

        /// <summary>
        /// The value to store for the preference.
        /// </summary>
        public object PreferenceValue { get; set; }

        public SaveClientPreferenceRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        /// <summary>
        /// Sends the preference; the result is the server's success flag.
        /// </summary>
        protected override bool InvokeService(IFenvaRexService client)
        {
            var response = client.SaveClientPreference(new SaveClientPreferenceRequestDTO(this.PreferenceType, this.PreferenceValue));
            return response.Successful;
        }
    }
}
