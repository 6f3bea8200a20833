using IxneDor.Logging;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;

namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// Saves one client preference on the server; the result tells whether the server stored it.
    /// </summary>
    public class SaveClientPreferenceRequest : SecuredRequest<bool>
    {
        public SaveClientPreferenceRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        /// <summary>
        /// Gets or sets the preference to save.
        /// </summary>
        public ClientPreferenceType PreferenceType { get; set; }

        /// <summary>
        /// Gets or sets the value to save under the preference.
        /// </summary>
        public object PreferenceValue { get; set; }

        protected override bool InvokeService(IFenvaRexService client)
        {
            var response = client.SaveClientPreference(new SaveClientPreferenceRequestDTO(PreferenceType, PreferenceValue));
            return response != null && response.Successful;
        }
    }
}
