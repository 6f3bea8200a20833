/*
 * Fetches several client preferences in one secured call and returns the service's array
 * unchanged.
 */
using System.Linq;
using IxneDor.Logging;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;
using IxneDor.Helpers;
using LightInject;

namespace SolnoTix.Services.Queues.Requests
{
    internal class GetClientPreferencesRequest : SecuredRequest<ClientPreferenceDTO[]>
    {
        public ClientPreferenceType[] PreferenceTypes { get; set; }

        public GetClientPreferencesRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        protected override ClientPreferenceDTO[] InvokeService(IFenvaRexService client)
        {
            // Each enum is mapped to its description text in input order, so the request keys line
            // up with PreferenceTypes; PreferenceTypes must be set, since Select throws on a null
            // array.
            var request = new GetClientPreferencesRequestDto()
                              {
                                  Key = PreferenceTypes.Select(e => EnumHelper.GetDescription(e)).ToArray()
                              };
            var response = client.GetClientPreferences(request);
            // No filtering or reordering happens here; whatever array the service returns is the
            // result.
            return response.ClientPreferences;
        }
    }
}
