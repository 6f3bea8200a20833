/*
 * Fetches a single client preference from the secured service and returns its raw value, or null
 * when the service reports no key for it.
 */
using IxneDor.Helpers;
using IxneDor.Logging;
using SolnoTix.Services;
using SolnoTix.Services.Analytics;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;
using LightInject;

namespace SolnoTix.Services.Queues.Requests
{
    internal class GetClientPreferenceRequest : SecuredRequest<object>
    {
        public ClientPreferenceType PreferenceType { get; set; }

        public GetClientPreferenceRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        protected override object InvokeService(IFenvaRexService client)
        {
            // The enum's description text, not its name or number, is sent as the lookup key.
            var request = new GetClientPreferenceRequestDTO()
                              {
                                  Key = EnumHelper.GetDescription(PreferenceType)
                              };
            var response = client.GetClientPreference(request);
            var preference = response.ClientPreference;
            // A response whose preference Key has no value counts as not found, and null is
            // returned instead of the preference value.
            if (response.ClientPreference.Key.HasValue)
            {
                return preference.Value;
            }
            return null;
        }
    }
}
