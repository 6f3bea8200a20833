/*
 * Looks up one application message translation by key through the secured service, returning an
 * empty string when none is found.
 */
using IxneDor.Logging;
using GALVENO.Services;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects.Extensions;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;
using SolnoTix.TerminalModule.Business.Services.DataObjects;
using LightInject;

namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// Represents a single translation request.
    /// </summary>
    public class GetTranslationRequest : SecuredRequest<string>
    {
        public string Key { get; set; }

        public GetTranslationRequest(
            ISessionManager sessionManager, 
            ILogger loggerFacade,
            IServerRegistry serverRegistry,
            IAppInfoProvider appInfoProvider)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
            // Allows up to MultipleAttempCount (6) attempts instead of the single default one.
            AttempCount = MultipleAttempCount;
        }

        protected override string InvokeService(IFenvaRexService client)
        {
            // The service takes a list of keys; here the list holds only this request's Key.
            var request = new ApiClientApplicationMessageTranslationRequestDTO()
                              {
                                  InterestedTranslationKeys =
                                      new string[]
                                          {
                                              Key
                                          }
                              };

            var response = client.GetClientApplicationMessageTranslation(request);

            // Looks up Key in the returned pairs with an empty-string default, and the null check
            // below also turns a null stored value into an empty string, so this method never
            // returns null.
            var value = response.TranslationKeyValuePairs.GetValue(Key, string.Empty);

            return value ?? string.Empty;
        }
    }
}
